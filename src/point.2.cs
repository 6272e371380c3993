/// <summary>
/// Mutable value type; assignment copies it, so changing a copy leaves the original untouched.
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
