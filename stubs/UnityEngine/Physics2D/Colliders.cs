// Stand-in for UnityEngine.Collider2D, BoxCollider2D, CapsuleCollider2D, EdgeCollider2D,
// PlatformEffector2D, Bounds and the 3D Collider (only named by a message signature).
// Every 2D collider is an axis-aligned box in world space (see Physics2D.cs), but an edge of two points
// that is neither level nor upright: a slope, a line that rays hit and bodies stand on.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }

        public Vector3 center { get; set; }

        public Vector3 extents { get; set; }

        public Vector3 size => extents * 2f;

        public Vector3 min => center - extents;

        public Vector3 max => center + extents;

        public bool Contains(Vector3 point)
            => point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;

        public override string ToString() => $"Center: {center}, Extents: {extents}";
    }

    public class Collider : Component
    {
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }

        public bool isTrigger { get; set; }

        public bool usedByEffector { get; set; }

        protected Collider2D()
        {
            Physics2D.Hook();
        }

        /// <summary>The nearest Rigidbody2D on this object or a parent.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        /// <summary>The world-space box of the collider (z ignored).</summary>
        public Bounds bounds
        {
            get
            {
                Vector2 min = new Vector2(float.MaxValue, float.MaxValue), max = new Vector2(float.MinValue, float.MinValue);
                foreach (Vector2 p in LocalCorners())
                {
                    Vector2 w = transform.TransformPoint(p + offset);
                    min = Vector2.Min(min, w);
                    max = Vector2.Max(max, w);
                }
                if (min.x > max.x)
                {
                    return new Bounds(transform.TransformPoint(offset), Vector3.zero);
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        /// <summary>Points whose bounds (before offset, in local space) are the collider's box.</summary>
        internal abstract IEnumerable<Vector2> LocalCorners();

        internal static Vector2[] Corners(Vector2 size)
        {
            Vector2 h = size * 0.5f;
            return new[] { -h, h, new Vector2(-h.x, h.y), new Vector2(h.x, -h.y) };
        }

        /// <summary>Takes part in physics: enabled, on an active object, and its body (if any) simulated.</summary>
        internal bool live
        {
            get
            {
                if (isDestroyed || !enabled || gameObject == null || !gameObject.activeInHierarchy)
                {
                    return false;
                }
                Rigidbody2D body = attachedRigidbody;
                return body == null || body.simulated;
            }
        }

        /// <summary>A one-way platform: used by an enabled PlatformEffector2D with useOneWay on this object.</summary>
        internal bool oneWay
        {
            get
            {
                if (!usedByEffector)
                {
                    return false;
                }
                PlatformEffector2D effector = GetComponent<PlatformEffector2D>();
                return effector != null && effector.enabled && effector.useOneWay;
            }
        }

        /// <summary>Casts this collider's box along direction; hits are sorted by distance. Colliders of the same body are skipped.</summary>
        public int Cast(Vector2 direction, RaycastHit2D[] results, float distance) => Physics2D.Cast(this, direction, results, distance);

        // Unity sends OnTriggerExit2D/OnCollisionExit2D when a collider is disabled, deactivated or destroyed.
        private void OnDisable() => Physics2D.ColliderGone(this);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override IEnumerable<Vector2> LocalCorners() => Corners(size);
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override IEnumerable<Vector2> LocalCorners() => Corners(size);
    }

    public class EdgeCollider2D : Collider2D
    {
        private Vector2[] pointList = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

        /// <summary>A copy, as in Unity: edit the array and assign it back.</summary>
        public Vector2[] points
        {
            get => (Vector2[])pointList.Clone();
            set => pointList = value == null ? new Vector2[0] : (Vector2[])value.Clone();
        }

        internal override IEnumerable<Vector2> LocalCorners() => pointList;

        /// <summary>A slope: two points, neither level nor upright, is a line in the world (a and b left to right), not a box.</summary>
        internal bool Sloped(out Vector2 a, out Vector2 b)
        {
            a = b = Vector2.zero;
            if (pointList.Length != 2)
            {
                return false;
            }
            a = transform.TransformPoint(pointList[0] + offset);
            b = transform.TransformPoint(pointList[1] + offset);
            if (a.x > b.x)
            {
                (a, b) = (b, a);
            }
            return b.x - a.x > 1e-4f && Math.Abs(b.y - a.y) > 1e-4f;
        }

        /// <summary>The height of a slope at x (clamped to its ends).</summary>
        internal static float HeightAt(Vector2 a, Vector2 b, float x) => a.y + (b.y - a.y) * Mathf.Clamp01((x - a.x) / (b.x - a.x));
    }

    public class PlatformEffector2D : Behaviour
    {
        public bool useOneWay { get; set; } = true;
    }
}
