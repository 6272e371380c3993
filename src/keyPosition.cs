/*
 * Places num points evenly on a circle of radius l, with x from sine and y from cosine, then
 * shuffles their order. A repeat call with the same num keeps the earlier points and radius.
 */
using System.Collections.Generic;
using UnityEngine;
public class keyPosition
{
	/// <summary>
	/// 具体 dot
	/// </summary>
	public List<Vector2> position = new List<Vector2> ();


	private int vnum;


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

		float start = 0f;
		float step = 2 * Mathf.PI / num;
		if (num % 2 == 0)
		{
			// E.g. num=4 gives left, top, right and bottom, while odd counts start at the top.
			start= -Mathf.PI/2;
		}

		Vector2 p = Vector2.zero;
		float s, c;

		for (int k = 0; k < num; k++)
		{
			float a = start + step * k;
			s=Mathf.Sin (a) * l;
			c=Mathf.Cos (a) * l;


			p.x=s;
			p.y=c;

			position.Add (p);
		}
		suiji ();
	}

	public void suiji()
	{
		// Each pass moves a random one of the first k points to the end, giving a uniform shuffle.
		for (int k = vnum; k > 0; k--)
		{
			int an = Random.Range (0, k);
			Vector2 p = position[an];
			position.RemoveAt (an);
			position.Add (p);

		}
	}
}
