using UnityEngine;

/// <summary>
/// Cubic Bezier curve through a start point, two control points and an end point.
/// </summary>
public class Bezier
{
    private Vector3 p0, p1, p2, p3;

    public Bezier(Vector3 _p0, Vector3 _p1, Vector3 _p2, Vector3 _p3)
    {
        p0 = _p0;
        p1 = _p1;
        p2 = _p2;
        p3 = _p3;
    }

    /// <summary>
    /// The point at t (0 = start, 1 = end).
    /// </summary>
    public Vector3 GetPointAtTime(float t)
    {
        float u = 1 - t;
        return u * u * u * p0 + 3 * u * u * t * p1 + 3 * u * t * t * p2 + t * t * t * p3;
    }
}
