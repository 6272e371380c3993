/*
 * Builds the vertices of a UI line. OnPopulateMesh walks each pair of neighbouring points and cuts
 * the segment into straight pieces: one piece when neither end asks for a curve, and CURVE_STEPS
 * pieces sampled along a Bezier when one does. addQuad turns each piece into a rectangle made of
 * two triangles.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A line of the given width through points, built as a strip of quads. A segment bends along a
/// cubic Bezier when its start point has isNextCurve or its end point has isPrvCurve.
/// </summary>
public class UIMeshLine : MaskableGraphic
{
    private const int CURVE_STEPS = 10;

    public List<LinePoint> points = new List<LinePoint>();
    public float width = 10;

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
        if (points == null)
        {
            return;
        }
        // A list with fewer than two points adds no quads, so the line draws nothing.
        for (int i = 0; i + 1 < points.Count; i++)
        {
            LinePoint start = points[i];
            LinePoint end = points[i + 1];
            bool curved = start.isNextCurve || end.isPrvCurve;
            Vector3 cp0 = start.isNextCurve ? start.nextCurvePoint : start.point;
            Vector3 cp1 = end.isPrvCurve ? end.prvCurvePoint : end.point;
            int steps = curved ? CURVE_STEPS : 1;
            Vector3 previous = start.point;
            for (int s = 1; s <= steps; s++)
            {
                // The sample parameter is s / steps; for example, s = 3 of 10 gives t = 0.3, and
                // the last step uses t = 1.
                Vector3 next = curved ? Curve.CalculateBezier(start.point, end.point, cp0, cp1, (float)s / steps) : (Vector3)end.point;
                addQuad(vh, previous, next);
                previous = next;
            }
        }
    }

    private void addQuad(VertexHelper vh, Vector3 p0, Vector3 p1)
    {
        // Crossing the piece's direction with +z gives its sideways direction in the xy plane.
        // Halving the width on each side makes the quad exactly width across.
        Vector3 normal = Vector3.Cross(p1 - p0, new Vector3(0f, 0f, 1f));
        normal.Normalize();
        normal = normal * width * 0.5f;
        // The count is read before the four vertices are added, so the triangle indexes point at
        // this quad's vertices.
        int count = vh.currentVertCount;
        vh.AddVert(p0 + normal, color, Vector2.zero);
        vh.AddVert(p0 - normal, color, Vector2.zero);
        vh.AddVert(p1 - normal, color, Vector2.zero);
        vh.AddVert(p1 + normal, color, Vector2.zero);
        vh.AddTriangle(count, count + 1, count + 2);
        vh.AddTriangle(count + 2, count + 3, count);
    }
}
