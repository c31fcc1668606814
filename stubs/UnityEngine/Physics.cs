// Stand-in for Unity's 3D physics queries and trigger contacts: Collider, BoxCollider, SphereCollider, CapsuleCollider,
// Collider2D, BoxCollider2D, Ray, RaycastHit, Physics.Raycast. No bodies move: each frame (EngineHost.PhysicsStep) every
// pair of enabled colliders on active objects, one of them a trigger, is tested for overlap in world space, and
// OnTriggerEnter / OnTriggerStay go to both objects' behaviours. Raycasts test the same shapes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    // A collider's shape in world space: a box (centre, axes, half sizes), or a segment swept by a radius
    // (a sphere when both ends meet, a capsule otherwise).
    internal class Shape
    {
        public bool box;
        public Vector3 center;
        public Vector3[] axes;
        public float[] half;
        public Vector3 p0, p1;
        public float radius;
        public float bound;    // the radius of a sphere about the centre that holds the whole shape
    }

    public abstract class Collider : Behaviour
    {
        internal static readonly List<Collider> live = new List<Collider>();

        public bool isTrigger;

        static Collider()
        {
            EngineHost.PhysicsStep += Physics.Step;
        }

        internal abstract Shape WorldShape();

        void OnEnable() { live.Add(this); }

        void OnDisable() { live.Remove(this); }

        internal static float MaxAbs(float a, float b) { return Mathf.Max(Mathf.Abs(a), Mathf.Abs(b)); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Shape WorldShape()
        {
            Vector3 s = Vector3.Scale(size, transform.lossyScale);
            Quaternion r = transform.rotation;
            Shape shape = new Shape
            {
                box = true,
                center = transform.TransformPoint(center),
                axes = new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward },
                half = new[] { Mathf.Abs(s.x) / 2f, Mathf.Abs(s.y) / 2f, Mathf.Abs(s.z) / 2f },
            };
            shape.bound = new Vector3(shape.half[0], shape.half[1], shape.half[2]).magnitude;
            return shape;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal override Shape WorldShape()
        {
            Vector3 s = transform.lossyScale;
            Vector3 c = transform.TransformPoint(center);
            float r = radius * MaxAbs(MaxAbs(s.x, s.y), s.z);
            return new Shape { center = c, p0 = c, p1 = c, radius = r, bound = r };
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;   // the axis along the height: 0 = X, 1 = Y, 2 = Z

        internal override Shape WorldShape()
        {
            Vector3 s = transform.lossyScale;
            float along = direction == 0 ? s.x : direction == 1 ? s.y : s.z;
            float across = direction == 0 ? MaxAbs(s.y, s.z) : direction == 1 ? MaxAbs(s.x, s.z) : MaxAbs(s.x, s.y);
            float r = radius * Mathf.Abs(across);
            float halfSegment = Mathf.Max(height * Mathf.Abs(along) / 2f - r, 0f);
            Vector3 axis = transform.rotation * (direction == 0 ? Vector3.right : direction == 1 ? Vector3.up : Vector3.forward);
            Vector3 c = transform.TransformPoint(center);
            return new Shape { center = c, p0 = c - axis * halfSegment, p1 = c + axis * halfSegment, radius = r, bound = r + halfSegment };
        }
    }

    // 2D colliders: only switched on and off by the code (NGUI buttons); no 2D contacts are computed.
    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);   // all but Ignore Raycast

        static List<KeyValuePair<Collider, Collider>> touching = new List<KeyValuePair<Collider, Collider>>();

        // The nearest collider on the mask whose surface the ray enters within maxDistance (a ray starting inside
        // a collider does not hit it).
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            float best = maxDistance;
            Vector3 dir = ray.direction.normalized;
            foreach (Collider c in Collider.live)
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                Shape s = c.WorldShape();
                float t = s.box ? RayBox(ray.origin, dir, s) : RaySwept(ray.origin, dir, s);
                if (t >= 0f && t <= best)
                {
                    best = t;
                    hitInfo.collider = c;
                    hitInfo.point = ray.origin + dir * t;
                }
            }
            return hitInfo.collider != null;
        }

        // One physics step: finds the overlapping pairs, then sends Enter for new ones and Stay for lasting ones.
        // A pair whose collider was switched off or destroyed is forgotten, so switching it on inside the other
        // enters again.
        internal static void Step()
        {
            Collider[] colliders = Collider.live.ToArray();
            Shape[] shapes = Array.ConvertAll(colliders, c => c.WorldShape());
            List<KeyValuePair<Collider, Collider>> now = new List<KeyValuePair<Collider, Collider>>();
            List<bool> entered = new List<bool>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject || !Overlap(shapes[i], shapes[j]))
                    {
                        continue;
                    }
                    now.Add(new KeyValuePair<Collider, Collider>(a, b));
                    entered.Add(!touching.Exists(p => ReferenceEquals(p.Key, a) && ReferenceEquals(p.Value, b) || ReferenceEquals(p.Key, b) && ReferenceEquals(p.Value, a)));
                }
            }
            touching = now;
            for (int i = 0; i < now.Count; i++)
            {
                string message = entered[i] ? "OnTriggerEnter" : "OnTriggerStay";
                now[i].Key.gameObject.SendMessage(message, now[i].Value);
                now[i].Value.gameObject.SendMessage(message, now[i].Key);
            }
        }

        static bool Overlap(Shape a, Shape b)
        {
            if ((a.center - b.center).magnitude > a.bound + b.bound)
            {
                return false;
            }
            if (a.box && b.box)
            {
                return BoxBox(a, b);
            }
            if (a.box || b.box)
            {
                Shape box = a.box ? a : b, swept = a.box ? b : a;
                return Minimum(t => (PointOnSegment(swept, t) - ClosestInBox(box, PointOnSegment(swept, t))).magnitude) <= swept.radius;
            }
            return Minimum(t => DistanceToSegment(PointOnSegment(a, t), b)) <= a.radius + b.radius;
        }

        // Separating axis test of two oriented boxes: their 3 + 3 face axes and the 9 cross products.
        static bool BoxBox(Shape a, Shape b)
        {
            List<Vector3> axes = new List<Vector3>(a.axes);
            axes.AddRange(b.axes);
            foreach (Vector3 u in a.axes)
            {
                foreach (Vector3 v in b.axes)
                {
                    Vector3 cross = Vector3.Cross(u, v);
                    if (cross.sqrMagnitude > 1e-6f)
                    {
                        axes.Add(cross.normalized);
                    }
                }
            }
            Vector3 d = b.center - a.center;
            foreach (Vector3 axis in axes)
            {
                if (Mathf.Abs(Vector3.Dot(d, axis)) > Extent(a, axis) + Extent(b, axis))
                {
                    return false;
                }
            }
            return true;
        }

        static float Extent(Shape box, Vector3 axis)
        {
            float e = 0f;
            for (int i = 0; i < 3; i++)
            {
                e += box.half[i] * Mathf.Abs(Vector3.Dot(box.axes[i], axis));
            }
            return e;
        }

        static Vector3 ClosestInBox(Shape box, Vector3 p)
        {
            Vector3 q = box.center;
            for (int i = 0; i < 3; i++)
            {
                q += box.axes[i] * Mathf.Clamp(Vector3.Dot(p - box.center, box.axes[i]), -box.half[i], box.half[i]);
            }
            return q;
        }

        static Vector3 PointOnSegment(Shape s, float t) { return s.p0 + (s.p1 - s.p0) * t; }

        static float DistanceToSegment(Vector3 p, Shape s)
        {
            Vector3 ab = s.p1 - s.p0;
            float t = ab.sqrMagnitude > 0f ? Mathf.Clamp01(Vector3.Dot(p - s.p0, ab) / ab.sqrMagnitude) : 0f;
            return (p - PointOnSegment(s, t)).magnitude;
        }

        // The least value over t in [0, 1] of a convex function (a distance from a point moving along a segment).
        static float Minimum(Func<float, float> f)
        {
            float lo = 0f, hi = 1f;
            for (int i = 0; i < 40; i++)
            {
                float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
                if (f(m1) < f(m2)) hi = m2; else lo = m1;
            }
            return f((lo + hi) / 2f);
        }

        // Distance along the ray to where it enters the box, or -1.
        static float RayBox(Vector3 origin, Vector3 dir, Shape box)
        {
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float o = Vector3.Dot(origin - box.center, box.axes[i]), d = Vector3.Dot(dir, box.axes[i]);
                if (Mathf.Abs(d) < 1e-8f)
                {
                    if (Mathf.Abs(o) > box.half[i]) return -1f;
                    continue;
                }
                float t1 = (-box.half[i] - o) / d, t2 = (box.half[i] - o) / d;
                enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            }
            return enter <= exit && enter >= 0f ? enter : -1f;
        }

        // Distance along the ray to where it enters a sphere or capsule: the nearer of the two end spheres and the
        // side of the cylinder between them, or -1.
        static float RaySwept(Vector3 origin, Vector3 dir, Shape s)
        {
            float best = Mathf.Min(RaySphere(origin, dir, s.p0, s.radius), RaySphere(origin, dir, s.p1, s.radius));
            Vector3 ba = s.p1 - s.p0, oa = origin - s.p0;
            float baba = Vector3.Dot(ba, ba), bard = Vector3.Dot(ba, dir), baoa = Vector3.Dot(ba, oa);
            float a = baba - bard * bard;
            float b = baba * Vector3.Dot(dir, oa) - baoa * bard;
            float c = baba * Vector3.Dot(oa, oa) - baoa * baoa - s.radius * s.radius * baba;
            float h = b * b - a * c;
            if (a > 1e-8f && h >= 0f)
            {
                float t = (-b - Mathf.Sqrt(h)) / a;
                float y = baoa + t * bard;
                if (t >= 0f && y > 0f && y < baba) best = Mathf.Min(best, t);
            }
            return best == float.PositiveInfinity ? -1f : best;
        }

        static float RaySphere(Vector3 origin, Vector3 dir, Vector3 center, float r)
        {
            Vector3 oc = origin - center;
            float b = Vector3.Dot(oc, dir), c = Vector3.Dot(oc, oc) - r * r, h = b * b - c;
            if (h < 0f) return float.PositiveInfinity;
            float t = -b - Mathf.Sqrt(h);
            return t >= 0f ? t : float.PositiveInfinity;
        }
    }
}
