/*
 * Builds a rounded-rectangle background mesh for a UI graphic. It is sized from the RectTransform,
 * uses a fixed 30-unit corner radius and keeps minimum half-sizes. Both ModifyMesh overloads go
 * through EditMesh, which clears the vertices and then emits three quads and four quarter-circle
 * fans, all in the graphic's color. The Mesh overload keeps the mesh, so Invalid can rebuild it
 * directly; until then Invalid marks the vertices dirty and lets the UI rebuild call the
 * VertexHelper overload.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMovingCharBg : MaskableGraphic, IMeshModifier
{
    private VertexHelper lineVertexHelper;
    private Mesh lineMesh;
    [Range(0, 1)]
    public float Radio = 0.5f;

    public void ModifyMesh(Mesh mesh)
    {
        using (var vh = new VertexHelper(mesh))
        {
            EditMesh(vh);
            vh.FillMesh(mesh);
        }
        // Kept so that Invalid can refill this same mesh without waiting for a UI rebuild.
        lineMesh = mesh;
    }

    public void ModifyMesh(VertexHelper verts)
    {
        EditMesh(verts);
        lineVertexHelper = verts;
    }

    /// <summary>
    /// Redraws into the last mesh kept by ModifyMesh(Mesh), or through the UI pipeline when none was kept.
    /// </summary>
    public void Invalid()
    {
        Debug.Log("Invalid");
        if (lineMesh == null)
            SetVerticesDirty();
        else
            ModifyMesh(lineMesh);
    }

    private void EditMesh(VertexHelper verts)
    {
        // Discards whatever the graphic generated before, so only this shape is drawn.
        verts.Clear();
        float width = this.rectTransform.rect.width / 2;
        float height = this.rectTransform.rect.height / 2;
        // Half-width gets a floor of 40, or else 20 units of padding; for example, rect width 200
        // gives half 100 and then 120, and rect width 60 gives half 30 and then 40.
        if (width < 40)
            width = 40;
        else
            width = width + 20;
        // Half-height gets a floor of 30 but no padding, so radioHeight is at least 0; at exactly
        // 30 the middle band has zero height.
        if (height < 30)
            height = 30;
        float r = 30;//圆角半径
        // Inner half-extents where the corner centres sit; for example, width 120 and height 50
        // put them at (±90, ±20).
        float radioWidth = width - r;
        float radioHeight = height - r;

        // The middle band spans the full width between ±radioHeight, and the two strips cover
        // ±radioWidth above and below it, leaving the four corner squares for the fans.
        drawRetangle(verts, width, radioHeight, this.color);
        drawRetangle(verts, new Vector3[] { new Vector3(radioWidth, height),
                                            new Vector3(radioWidth,radioHeight),
                                            new Vector3(-radioWidth,radioHeight),
                                            new Vector3(-radioWidth,height) }, this.color);

        drawRetangle(verts, new Vector3[] {new Vector3(-radioWidth,-height),
                                            new Vector3(-radioWidth,-radioHeight),
                                            new Vector3(radioWidth,-radioHeight),
                                            new Vector3(radioWidth,-height)}, this.color);


        //角度=弧度*180/pi
        int count = verts.currentVertCount;
        // Thirty points at steps of PI/58 cover 29·PI/58 = PI/2, so each fan sweeps exactly a
        // quarter turn.
        float angle = Mathf.PI / 58;
        // Each row holds a corner centre and the edge point where its arc begins or ends, in the
        // order top-right, top-left, bottom-left, bottom-right.
        Vector3[,] dotArray = new Vector3[,]{{new Vector3(radioWidth, radioHeight),new Vector3(radioWidth, height) },
                                                {new Vector3(-radioWidth, radioHeight),new Vector3(-width,radioHeight) },
                                                {new Vector3(-radioWidth, -radioHeight),new Vector3(-width,-radioHeight)},
                                                {new Vector3(radioWidth,-radioHeight),new Vector3(radioWidth,-height)} };
        for (int i = 0; i < 4; i++)
        {
            // Sign -1 negates the radius, which mirrors the arc through its centre. With the
            // angle's sign also chosen, each fan bulges into its own quadrant.
            if (i == 1)
                DrawArc(verts, dotArray[i, 0], dotArray[i, 1], r, -angle, -1);
            else if (i == 2)
                DrawArc(verts, dotArray[i, 0], dotArray[i, 1], r, angle, -1);
            else if (i == 3)
                DrawArc(verts, dotArray[i, 0], dotArray[i, 1], r, -angle);
            else
                DrawArc(verts, dotArray[i, 0], dotArray[i, 1], r, angle);
        }
    }


    private void DrawArc(VertexHelper verts, Vector3 p0, Vector3 p1, float radius, float angleUnit)
    {
        // AddTriangle takes absolute indices, and every shape shares one VertexHelper, so the
        // count is read before any vertex is added.
        int count = verts.currentVertCount;

        verts.AddVert(p0, color, new Vector2(0f, 0f));
        verts.AddVert(p1, color, Vector2.zero);

        for (int i = 0; i < 30; i++)
        {
            // For corner 0, i = 0 gives (radioWidth + 30, radioHeight) and i = 29 gives
            // (radioWidth, radioHeight + 30), which equals p1.
            Vector3 v3 = new Vector3(p0.x + Mathf.Cos(angleUnit * i) * radius, p0.y + Mathf.Sin((angleUnit * i)) * radius);

            verts.AddVert(v3, color, Vector2.zero);
            // The triangle for step i joins the centre with arc points i-1 and i, since vertex
            // count+2 is arc point 0; step 0 has no earlier point, so p1 is added but no triangle
            // here uses it.
            if (i != 0)
            {
                verts.AddTriangle(count, count + 1 + i, count + 2 + i);
            }
        }
    }
    /// <summary>
    /// Same fan, but the radius is multiplied by sign. It also emits the i = 0 triangle, which is
    /// degenerate because arc point 0 coincides with p1.
    /// </summary>
    private void DrawArc(VertexHelper verts, Vector3 p0, Vector3 p1, float radius, float angleUnit, int sign)
    {
        // Corner 1 example with radius -30 and step -PI/58: point i is (-radioWidth - 30·cos,
        // radioHeight + 30·sin), running from p1 at i = 0 to the top edge at i = 29.
        radius = sign * radius;
        int count = verts.currentVertCount;

        verts.AddVert(p0, color, new Vector2(0f, 0f));
        verts.AddVert(p1, color, Vector2.zero);

        for (int i = 0; i < 30; i++)
        {
            Vector3 v3 = new Vector3(p0.x + Mathf.Cos(angleUnit * i) * radius, p0.y + Mathf.Sin((angleUnit * i)) * radius);

            verts.AddVert(v3, color, Vector2.zero);
            verts.AddTriangle(count, count + 1 + i, count + 2 + i);
        }
    }
    private void drawRetangle(VertexHelper verts, float width, float height, Color color)
    {
        int count = verts.currentVertCount;
        // Vertices go top-right, bottom-right, bottom-left, top-left, and both triangles share the
        // 0–2 diagonal.
        verts.AddVert(new Vector3(width, height), color, Vector2.zero);
        verts.AddVert(new Vector3(width, -height), color, Vector2.zero);
        verts.AddVert(new Vector3(-width, -height), color, Vector2.zero);
        verts.AddVert(new Vector3(-width, height), color, Vector2.zero);
        verts.AddTriangle(count, count + 1, count + 2);
        verts.AddTriangle(count + 2, count + 3, count);
    }

    /// <summary>
    /// The caller must list the four corners in order around the quad, because triangles (0,1,2)
    /// and (3,2,0) split it along the 0–2 diagonal.
    /// </summary>
    private void drawRetangle(VertexHelper verts, Vector3[] arryVector3s, Color color)
    {
        int count = verts.currentVertCount;
        verts.AddVert(arryVector3s[0], color, Vector2.zero);
        verts.AddVert(arryVector3s[1], color, Vector2.zero);
        verts.AddVert(arryVector3s[2], color, Vector2.zero);
        verts.AddVert(arryVector3s[3], color, Vector2.zero);
        verts.AddTriangle(count, count + 1, count + 2);
        verts.AddTriangle(count + 3, count + 2, count);
    }
}
