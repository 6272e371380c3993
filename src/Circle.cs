/*
 * Draws a solid quad that fills the RectTransform in the Graphic's color, and ExecuteInEditMode
 * makes it run in the editor too. The corners are the unit square, shifted by the pivot and scaled
 * by the rect size.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class Circle : Graphic
{
    protected override void OnPopulateMesh(VertexHelper vh)
    {
		Vector2 min = Vector2.zero;
		Vector2 max = Vector2.zero;
		min.x=0;
		min.y=0;
		max.x=1;
		max.y=1;
		// With pivot (0.5, 0.5) and a 100 by 50 rect, min becomes (-50, -25) and max becomes (50,
		// 25), so the quad is centred on the pivot.
		min.x -= rectTransform.pivot.x;
		min.y -= rectTransform.pivot.y;
		max.x -= rectTransform.pivot.x;
		max.y -= rectTransform.pivot.y;

		min.x *= rectTransform.rect.width;
		min.y *= rectTransform.rect.height;
		max.x *= rectTransform.rect.width;
		max.y *= rectTransform.rect.height;
        //原点是 支点  以这个为中点 来取值
        vh.Clear();
        UIVertex vert = UIVertex.simpleVert;


        vert.position = new Vector2(min.x,min.y);
        vert.color = color;
        vh.AddVert(vert);

        vert.position = new Vector2(min.x, max.y);
        vert.color = color;
        vh.AddVert(vert);

        vert.position = new Vector2(max.x, max.y);
        vert.color = color;
        vh.AddVert(vert);

        vert.position = new Vector2(max.x, min.y);
        vert.color = color;
        vh.AddVert(vert);
        // Corners go bottom-left, top-left, top-right, bottom-right; two triangles cover the quad.
        vh.AddTriangle(0, 1, 2);
        vh.AddTriangle(2, 3, 0);
        
    }
    
}
