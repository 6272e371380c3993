/*
 * Evaluates Bezier curves at parameter t: the cubic form blends p0 and p1 with two control points,
 * and the quadratic form with one.
 */
using UnityEngine;

public static class Curve {
  public static Vector3 CalculateBezier(Vector3 p0, Vector3 p1, Vector3 cp0, Vector3 cp1, float t) {
    float u = 1f - t;
    return
      u * u * u * p0 +
      3 * u * u * t * cp0 +
      3 * u * t * t * cp1 +
      t * t * t * p1;
  }

  /// <summary>
  /// The Vector3 sum converts implicitly to Vector2, so z is dropped; t = 0 gives p0 and t = 1
  /// gives p1.
  /// </summary>
  public static Vector2 CalculateBezier(Vector3 p0, Vector3 p1, Vector3 cp0, float t) {
    float u = 1f - t;
    return
            u * u * p0 +
            2 * u * t * cp0 +
            t * t * p1;
  }
}
