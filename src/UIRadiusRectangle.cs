/*
 * Builds a rounded-rectangle mesh for a UI graphic whose corner radius scales with its size
 * through Radio. EditMesh clears the vertices and emits a middle band, a top strip and a bottom
 * strip, plus one quarter-circle fan per corner. ModifyMesh(VertexHelper) applies this during a UI
 * rebuild. ModifyMesh(Mesh) refills a given mesh and keeps it, and Invalid then reuses it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRadiusRectangle : MaskableGraphic, IMeshModifier
{
    private VertexHelper lineVertexHelper;
    private Mesh lineMesh;
    [Range(0, 1)]
    public float Radio = 0.1f;

    public void ModifyMesh(Mesh mesh)
    {
        using (var vh = new VertexHelper(mesh))
        {
            EditMesh(vh);
            vh.FillMesh(mesh);
        }
        // Kept so that later Invalid calls rebuild this mesh directly.
        lineMesh = mesh;
    }

    public void ModifyMesh(VertexHelper verts)
    {
        EditMesh(verts);
        lineVertexHelper = verts;
    }

    /// <summary>
    /// Refills the kept mesh when ModifyMesh(Mesh) has run; otherwise it marks the vertices dirty
    /// so the next UI rebuild goes through ModifyMesh(VertexHelper).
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
        // Drops the vertices produced earlier in the rebuild, so only the rounded shape remains.
        verts.Clear();
        float width = this.rectTransform.rect.width / 2;
        float height = this.rectTransform.rect.height / 2;
        // Example: rect 200 by 100 gives half-sizes 100 and 50, so with Radio 0.1 r = 10,
        // radioWidth = 90 and radioHeight = 40.
        float r = Mathf.Max(width, height) * Radio;//圆角半径
        float radioWidth = width - r;
        float radioHeight = height - r;

        // The band covers the full width between ±radioHeight, and the strips cover ±radioWidth
        // out to ±height, leaving r-sized corner squares for the fans.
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
        // Thirty points at steps of PI/58 span 29·PI/58 = PI/2, so each corner fan is exactly a
        // quarter circle.
        float angle = Mathf.PI / 58;
        // Each row pairs a corner centre with the strip edge point where its arc starts or ends:
        // top-right, top-left, bottom-left, bottom-right.
        Vector3[,] dotArray = new Vector3[,]{{new Vector3(radioWidth, radioHeight),new Vector3(radioWidth, height) },
                                                {new Vector3(-radioWidth, radioHeight),new Vector3(-width,radioHeight) },
                                                {new Vector3(-radioWidth, -radioHeight),new Vector3(-width,-radioHeight)},
                                                {new Vector3(radioWidth,-radioHeight),new Vector3(radioWidth,-height)} };
        for (int i = 0; i < 4; i++)
        {
            // Sign -1 negates the radius to mirror corners 1 and 2 onto the left side.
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
        // Indices are absolute within the shared VertexHelper, so the base count is captured
        // first.
        int count = verts.currentVertCount;

        verts.AddVert(p0, color, new Vector2(0f, 0f));
        verts.AddVert(p1, color, Vector2.zero);

        for (int i = 0; i < 30; i++)
        {
            // With r = 10 at corner 0, i = 0 lands at (radioWidth + 10, radioHeight) and i = 29 at
            // (radioWidth, radioHeight + 10), which is p1.
            Vector3 v3 = new Vector3(p0.x + Mathf.Cos(angleUnit * i) * radius, p0.y + Mathf.Sin((angleUnit * i)) * radius);

            verts.AddVert(v3, color, Vector2.zero);
            // Step i forms the triangle centre, arc point i-1, arc point i; step 0 has no earlier
            // arc point, so it is skipped.
            if (i != 0)
            {
                verts.AddTriangle(count, count + 1 + i, count + 2 + i);
            }
        }
    }
    /// <summary>
    /// Radius is multiplied by sign. The i = 0 triangle is degenerate since arc point 0 equals p1.
    /// </summary>
    private void DrawArc(VertexHelper verts, Vector3 p0, Vector3 p1, float radius, float angleUnit, int sign)
    {
        // With sign -1, point i becomes (p0.x - r·cos, p0.y - r·sin), a reflection through the
        // centre, before the angle's own sign is applied.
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
        // Corners go top-right, bottom-right, bottom-left, top-left, and the two triangles split
        // along the 0–2 diagonal.
        int count = verts.currentVertCount;
        verts.AddVert(new Vector3(width, height), color, Vector2.zero);
        verts.AddVert(new Vector3(width, -height), color, Vector2.zero);
        verts.AddVert(new Vector3(-width, -height), color, Vector2.zero);
        verts.AddVert(new Vector3(-width, height), color, Vector2.zero);
        verts.AddTriangle(count, count + 1, count + 2);
        verts.AddTriangle(count + 2, count + 3, count);
    }

    /// <summary>
    /// Relies on the caller giving the corners in order around the quad, since triangles (0,1,2)
    /// and (3,2,0) meet on the 0–2 diagonal.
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
