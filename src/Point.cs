/// <summary>
/// Integer grid coordinate with value equality through == and !=. The offset method changes this
/// instance and returns the updated value.
/// </summary>
public struct Point
{

	public int x;
	public int y;

	public Point(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	public Point(Point v)
	{
		x = v.x;
		y = v.y;
	}

	public static bool operator==(Point v1, Point v2)
	{
		return v1.x == v2.x && v1.y == v2.y;
	}

	public static bool operator!=(Point v1, Point v2)
	{
		return v1.x != v2.x || v1.y != v2.y;
	}

	public Point offset(int dx, int dy)
	{
		x += dx;
		y += dy;
		return this;
	}

	public override string ToString()
	{
		return string.Format ("x:{0} y:{1}", x, y);
	}

}

/// <summary>
/// A second coordinate struct that has only fields and a constructor.
/// </summary>
struct point
{
    public int x;
    public int y;

    public point(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
}
