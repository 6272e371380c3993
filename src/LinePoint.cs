/*
 * A serializable path vertex whose curve handles on either side are stored as offsets from point,
 * so moving point carries both handles along.
 */
using UnityEngine;

[System.Serializable]
public class LinePoint {
  public Vector2 point;

  public bool isNextCurve;
  public Vector2 nextCurveOffset;
  public Vector2 nextCurvePoint {
    get { return nextCurveOffset + point; }
    set { nextCurveOffset = value - point; }
  }

  public bool isPrvCurve;
  public Vector2 prvCurveOffset;
  public Vector2 prvCurvePoint {
    get { return prvCurveOffset + point; }
    set { prvCurveOffset = value - point; }
  }
}
