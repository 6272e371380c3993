using System.Collections.Generic;
using UnityEngine;
public class keyPosition
{
	/// <summary>
	/// 具体 dot
	/// </summary>
	public List<Vector2> position = new List<Vector2> ();


	private int vnum;


	/// <summary>
	/// Places num points evenly on a circle of radius l; if num matches the previous call, only
	/// reshuffles the cached points.
	/// </summary>
	public void InitPosition(int num,float l)
	{
		if(vnum==num)
		{
			suiji();
			return;
		}
		vnum=num;

		if (position.Count != 0) 
		{
			position.Clear ();
		}

		float bbb = 0f;
		float rr = 2 * Mathf.PI / num;
		// Even counts start a quarter turn back so two points lie on the horizontal axis.
		if (num % 2 == 0)
		{
			bbb= -Mathf.PI/2;
		}

		Vector2 p1 = Vector2.zero;
		float s, c;

		for (int k = 0; k < num; k++)
		{
			float a = bbb + rr * k;
			s=Mathf.Sin (a) * l;
			c=Mathf.Cos (a) * l;


			// Sin goes to x and cos to y, so with odd counts the first point is straight up.
			p1.x=s;
			p1.y=c;

			position.Add (p1);
		}
		suiji ();
	}

	public void suiji()
	{
		// Moves a random remaining point to the end each pass, shuffling the order.
		for (int k = vnum; k > 0; k--)
		{
			int an = Random.Range (0, k);
			Vector2 num = position[an];
			position.RemoveAt (an);
			position.Add (num);

		}
	}
}
