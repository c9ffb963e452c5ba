// Stand-in for UnityEngine.Physics2D, RaycastHit2D, Collision2D and ContactPoint2D, with the plain
// axis-aligned simulation that runs in Engine.PhysicsStep: every collider is its world box (see
// Collider2D.bounds); dynamic bodies fall by gravity, move by velocity and stop against solid
// colliders (x first, then y); trigger and collision messages are sent as overlaps begin, last and end.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct ContactPoint2D
    {
        internal ContactPoint2D(Vector2 point, Vector2 normal)
        {
            this.point = point;
            this.normal = normal;
        }

        public Vector2 point { get; }

        /// <summary>Points from the other collider towards the one receiving the message.</summary>
        public Vector2 normal { get; }
    }

    public struct RaycastHit2D
    {
        internal RaycastHit2D(Collider2D collider, Vector2 point, Vector2 normal, float distance)
        {
            this.collider = collider;
            this.point = point;
            this.normal = normal;
            this.distance = distance;
        }

        public Collider2D collider { get; }

        public Vector2 point { get; }

        public Vector2 normal { get; }

        public float distance { get; }

        public Transform transform => collider != null ? collider.transform : null;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D self, Collider2D other, ContactPoint2D[] contacts)
        {
            collider = other;
            otherCollider = self;
            rigidbody = other.attachedRigidbody;
            this.contacts = contacts;
        }

        /// <summary>The other object's collider.</summary>
        public Collider2D collider { get; }

        /// <summary>The collider of the object that receives the message.</summary>
        public Collider2D otherCollider { get; }

        public Rigidbody2D rigidbody { get; }

        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;

        public Transform transform => gameObject.transform;

        public ContactPoint2D[] contacts { get; }
    }

    public static class Physics2D
    {
        private sealed class Contact
        {
            public Collider2D a;
            public Collider2D b;
            public bool trigger;
        }

        // Boxes less than this far into each other still count as side by side (float error).
        private const float Skin = 0.001f;
        // Solid colliders this close count as touching, so that a body resting on the ground stays in contact.
        private const float ContactMargin = 0.01f;
        private const int DefaultRaycastLayers = ~(1 << 2);

        private static readonly int[] layerMasks = new int[32];
        private static readonly HashSet<(int, int)> ignoredPairs = new HashSet<(int, int)>();
        private static readonly Dictionary<(int, int), Contact> contacts = new Dictionary<(int, int), Contact>();
        private static readonly List<Collider2D> gonePending = new List<Collider2D>();
        private static bool dispatching;

        public static Vector2 gravity { get; set; }

        public static bool queriesHitTriggers { get; set; }

        static Physics2D()
        {
            ResetState();
            Engine.PhysicsStep += Step;
            Engine.Resetting += ResetState;
        }

        /// <summary>Called by the collider and body constructors: runs the static constructor that hooks the step.</summary>
        internal static void Hook()
        {
        }

        private static void ResetState()
        {
            gravity = new Vector2(0f, -9.81f);
            queriesHitTriggers = true;
            for (int i = 0; i < layerMasks.Length; i++)
            {
                layerMasks[i] = -1;
            }
            ignoredPairs.Clear();
            contacts.Clear();
            gonePending.Clear();
            dispatching = false;
        }

        public static void IgnoreLayerCollision(int layer1, int layer2) => IgnoreLayerCollision(layer1, layer2, true);

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            if (ignore)
            {
                layerMasks[layer1] &= ~(1 << layer2);
                layerMasks[layer2] &= ~(1 << layer1);
            }
            else
            {
                layerMasks[layer1] |= 1 << layer2;
                layerMasks[layer2] |= 1 << layer1;
            }
        }

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) => IgnoreCollision(collider1, collider2, true);

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore)
        {
            if (ignore)
            {
                ignoredPairs.Add(Key(collider1, collider2));
            }
            else
            {
                ignoredPairs.Remove(Key(collider1, collider2));
            }
        }

        /// <summary>The nearest collider box in layerMask along the ray; one that holds the origin is hit at distance 0.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var best = new RaycastHit2D();
            Vector2 dir = direction.normalized;
            if (dir.sqrMagnitude == 0f)
            {
                return best;
            }
            foreach (Collider2D c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || c.isTrigger && !queriesHitTriggers)
                {
                    continue;
                }
                // Each collider is tested as its world bounds box, or a sloped edge as its line. A
                // circle or polygon is therefore hit where its box is, whereas Unity's
                // Physics2D.Raycast tests the collider's true outline.
                if ((c is EdgeCollider2D edge && edge.Sloped(out Vector2 a, out Vector2 b) ? RaySegment(origin, dir, distance, a, b, out float t, out Vector2 normal)
                        : RayBox(origin, dir, distance, c.bounds, out t, out normal)) && (best.collider == null || t < best.distance))
                {
                    best = new RaycastHit2D(c, origin + dir * t, normal, t);
                }
            }
            return best;
        }

        internal static int Cast(Collider2D self, Vector2 direction, RaycastHit2D[] results, float distance)
        {
            Vector2 dir = direction.normalized;
            if (dir.sqrMagnitude == 0f || !self.live)
            {
                return 0;
            }
            Bounds own = self.bounds;
            Rigidbody2D body = self.attachedRigidbody;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in LiveColliders())
            {
                if (ReferenceEquals(c, self) || body != null && ReferenceEquals(c.attachedRigidbody, body)
                    || (DefaultRaycastLayers & (1 << c.gameObject.layer)) == 0 || c.isTrigger && !queriesHitTriggers)
                {
                    continue;
                }
                Bounds b = c.bounds;
                // The moving collider is swept as its bounds box, by growing the other box by its
                // size. Unity's Collider2D.Cast sweeps the collider's true shape, so a circle here
                // meets a box's corner sooner than it would in Unity.
                var grown = new Bounds(b.center, b.size + own.size);
                if (RayBox(own.center, dir, distance, grown, out float t, out Vector2 normal))
                {
                    Vector2 at = (Vector2)own.center + dir * t;
                    var point = new Vector2(Mathf.Clamp(at.x, b.min.x, b.max.x), Mathf.Clamp(at.y, b.min.y, b.max.y));
                    hits.Add(new RaycastHit2D(c, point, normal, t));
                }
            }
            int count = Math.Min(hits.Count, results.Length);
            hits.OrderBy(h => h.distance).Take(count).ToArray().CopyTo(results, 0);
            return count;
        }

        // Slab test. A ray that starts inside (or on) the box hits it at distance 0, as Unity's queriesStartInColliders,
        // unless it runs along the face it starts on.
        private static bool RayBox(Vector2 origin, Vector2 dir, float maxDistance, Bounds box, out float t, out Vector2 normal)
        {
            t = 0f;
            normal = -dir;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            Vector2 nearNormal = -dir;
            Vector3 o3 = origin, d3 = dir;
            for (int axis = 0; axis < 2; axis++)
            {
                float o = o3[axis], d = d3[axis], lo = box.min[axis], hi = box.max[axis];
                if (Math.Abs(d) < 1e-8f)
                {
                    // A ray that runs along a face (a wall the body rests against) misses the box.
                    if (o <= lo || o >= hi)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (Math.Min(t1, t2) > near)
                {
                    near = Math.Min(t1, t2);
                    nearNormal = axis == 0 ? new Vector2(-Math.Sign(d), 0f) : new Vector2(0f, -Math.Sign(d));
                }
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (far < near || far < 0f || near > maxDistance)
            {
                return false;
            }
            if (near >= 0f)
            {
                t = near;
                normal = nearNormal;
            }
            return true;
        }

        // A ray against a slope's line; the normal faces the ray's side.
        private static bool RaySegment(Vector2 origin, Vector2 dir, float maxDistance, Vector2 a, Vector2 b, out float t, out Vector2 normal)
        {
            Vector2 along = b - a;
            normal = new Vector2(-along.y, along.x).normalized;
            if (Vector2.Dot(normal, dir) > 0f)
            {
                normal = -normal;
            }
            float cross = dir.x * along.y - dir.y * along.x;
            Vector2 to = a - origin;
            t = cross == 0f ? -1f : (to.x * along.y - to.y * along.x) / cross;
            float s = cross == 0f ? -1f : (to.x * dir.y - to.y * dir.x) / cross;
            return t >= 0f && t <= maxDistance && s >= 0f && s <= 1f;
        }

        private static (int, int) Key(Collider2D a, Collider2D b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? (x, y) : (y, x);
        }

        private static bool Interacts(Collider2D a, Collider2D b)
            => (layerMasks[a.gameObject.layer] & (1 << b.gameObject.layer)) != 0 && !ignoredPairs.Contains(Key(a, b));

        private static bool IsDynamic(Rigidbody2D body) => body != null && body.bodyType == RigidbodyType2D.Dynamic;

        private static List<Collider2D> LiveColliders()
        {
            var found = new List<Collider2D>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.activeInHierarchy)
                {
                    found.AddRange(go.components.OfType<Collider2D>().Where(c => c.live));
                }
            }
            return found;
        }

        private static void Step()
        {
            float dt = Time.fixedDeltaTime;
            var bodies = new List<Rigidbody2D>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                bodies.AddRange(go.components.OfType<Rigidbody2D>().Where(b => b.live));
            }
            foreach (Rigidbody2D body in bodies)
            {
                if (body.bodyType == RigidbodyType2D.Dynamic)
                {
                    // Mass only scales the added force here. The body never turns and has no drag,
                    // whereas a Unity dynamic body also rotates under off-centre contacts unless
                    // its rotation is frozen.
                    body.velocity += gravity * body.gravityScale * dt + body.force / (body.mass > 0f ? body.mass : 1f) * dt;
                    body.force = Vector2.zero;
                    MoveDynamic(body, dt);
                }
                else
                {
                    body.force = Vector2.zero;
                    if (body.bodyType == RigidbodyType2D.Kinematic)
                    {
                        body.transform.position += (Vector3)(body.velocity * dt);
                    }
                }
            }
            UpdateContacts();
        }

        private static void MoveDynamic(Rigidbody2D body, float dt)
        {
            List<Collider2D> colliders = LiveColliders();
            var own = new List<Collider2D>();
            var mine = new List<Bounds>();
            foreach (Collider2D c in colliders)
            {
                if (!c.isTrigger && ReferenceEquals(c.attachedRigidbody, body))
                {
                    own.Add(c);
                    mine.Add(c.bounds);
                }
            }
            var blockers = new List<(int index, Bounds box, bool oneWay, bool movable)>();
            var slopes = new List<(int index, Vector2 a, Vector2 b)>();
            foreach (Collider2D c in colliders)
            {
                Rigidbody2D other = c.attachedRigidbody;
                if (c.isTrigger || ReferenceEquals(other, body))
                {
                    continue;
                }
                if (c is EdgeCollider2D edge && edge.Sloped(out Vector2 a, out Vector2 b))
                {
                    for (int i = 0; i < own.Count; i++)
                    {
                        if (Interacts(own[i], c))
                        {
                            slopes.Add((i, a, b));
                        }
                    }
                    continue;
                }
                for (int i = 0; i < own.Count; i++)
                {
                    if (Interacts(own[i], c))
                    {
                        // A dynamic body in the way stays a blocker. Sweep stops this body against
                        // it like a wall, and it is never pushed, unlike Unity, where colliding
                        // dynamic bodies push each other according to their masses.
                        blockers.Add((i, c.bounds, c.oneWay, IsDynamic(other)));
                    }
                }
            }
            Vector3 velocity = body.velocity;
            Vector3 shift = Vector3.zero;
            // Push out of fixed solids the body sank into (e.g. a collider that grew), along the shallower axis.
            foreach (var blocker in blockers)
            {
                if (blocker.oneWay || blocker.movable)
                {
                    continue;
                }
                Bounds a = mine[blocker.index], b = blocker.box;
                float px = Math.Min(a.max.x + shift.x - b.min.x, b.max.x - a.min.x - shift.x);
                float py = Math.Min(a.max.y + shift.y - b.min.y, b.max.y - a.min.y - shift.y);
                if (px <= Skin || py <= Skin)
                {
                    continue;
                }
                int axis = px < py ? 0 : 1;
                float side = a.center[axis] + shift[axis] < b.center[axis] ? -1f : 1f;
                shift[axis] += side * Math.Min(px, py);
                if (velocity[axis] * side < 0f)
                {
                    velocity[axis] = 0f;
                }
            }
            for (int axis = 0; axis < 2; axis++)
            {
                float move = velocity[axis] * dt;
                float allowed = Sweep(mine, blockers, shift, axis, move);
                // Only the blocked axis loses its velocity, and the other axis keeps all of it, so
                // a body sliding along the ground never slows and never bounces. Unity applies the
                // physics material's friction and bounciness.
                if (Math.Abs(allowed - move) > 1e-6f)
                {
                    velocity[axis] = 0f;
                }
                shift[axis] += allowed;
            }
            // A box that comes down onto a slope (or walks into it from above its foot) stands on the
            // highest point of the line under it.
            foreach (var slope in slopes)
            {
                Bounds box = mine[slope.index];
                float low = box.min.x + shift.x, high = box.max.x + shift.x;
                if (high <= slope.a.x || low >= slope.b.x)
                {
                    continue;
                }
                float surface = Math.Max(EdgeCollider2D.HeightAt(slope.a, slope.b, low), EdgeCollider2D.HeightAt(slope.a, slope.b, high));
                float before = Math.Max(EdgeCollider2D.HeightAt(slope.a, slope.b, box.min.x), EdgeCollider2D.HeightAt(slope.a, slope.b, box.max.x));
                if (box.min.y + shift.y < surface && box.min.y >= before - 0.5f)
                {
                    shift.y = surface - box.min.y;
                    velocity.y = Math.Max(velocity.y, 0f);
                }
            }
            body.velocity = velocity;
            body.transform.position += shift;
        }

        // How far the body's boxes can go along the axis before they meet a solid box ahead of them.
        private static float Sweep(List<Bounds> mine, List<(int index, Bounds box, bool oneWay, bool movable)> blockers, Vector3 shift, int axis, float move)
        {
            float allowed = move;
            int cross = 1 - axis;
            foreach (var blocker in blockers)
            {
                if (move == 0f || blocker.oneWay && (axis == 0 || move > 0f))
                {
                    continue;
                }
                Bounds a = mine[blocker.index], b = blocker.box;
                if (b.min[cross] >= a.max[cross] + shift[cross] - Skin || b.max[cross] <= a.min[cross] + shift[cross] + Skin)
                {
                    continue;
                }
                float aMin = a.min[axis] + shift[axis], aMax = a.max[axis] + shift[axis];
                if (move > 0f && b.min[axis] >= aMax - Skin)
                {
                    allowed = Math.Min(allowed, Math.Max(0f, b.min[axis] - aMax));
                }
                else if (move < 0f && b.max[axis] <= aMin + Skin)
                {
                    allowed = Math.Max(allowed, Math.Min(0f, b.max[axis] - aMin));
                }
            }
            return allowed;
        }

        private static void UpdateContacts()
        {
            List<Collider2D> colliders = LiveColliders();
            var bodies = colliders.Select(c => c.attachedRigidbody).ToList();
            var boxes = colliders.Select(c => c.bounds).ToList();
            var current = new Dictionary<(int, int), Contact>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (bodies[i] == null && bodies[j] == null || ReferenceEquals(bodies[i], bodies[j]) || !Interacts(a, b))
                    {
                        continue;
                    }
                    Bounds A = boxes[i], B = boxes[j];
                    float sx = Math.Max(A.min.x - B.max.x, B.min.x - A.max.x);
                    float sy = Math.Max(A.min.y - B.max.y, B.min.y - A.max.y);
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (trigger ? sx > 0f || sy > 0f
                            : !IsDynamic(bodies[i]) && !IsDynamic(bodies[j]) || sx > ContactMargin || sy > ContactMargin
                              || a.oneWay && B.min.y < A.max.y - ContactMargin || b.oneWay && A.min.y < B.max.y - ContactMargin)
                    {
                        continue;
                    }
                    current[Key(a, b)] = new Contact { a = a, b = b, trigger = trigger };
                }
            }
            dispatching = true;
            try
            {
                foreach (var pair in contacts.ToArray())
                {
                    if (!current.TryGetValue(pair.Key, out Contact now) || now.trigger != pair.Value.trigger)
                    {
                        contacts.Remove(pair.Key);
                        SendBoth(pair.Value, "Exit");
                    }
                }
                foreach (var pair in current)
                {
                    if (contacts.TryGetValue(pair.Key, out Contact known))
                    {
                        SendBoth(known, "Stay");
                    }
                    else if (pair.Value.a.live && pair.Value.b.live)
                    {
                        contacts[pair.Key] = pair.Value;
                        SendBoth(pair.Value, "Enter");
                    }
                }
            }
            finally
            {
                dispatching = false;
            }
            Collider2D[] gone = gonePending.ToArray();
            gonePending.Clear();
            foreach (Collider2D c in gone)
            {
                ColliderGone(c);
            }
        }

        /// <summary>A collider was disabled, deactivated or destroyed: its pairs end with Exit, as Unity sends them.</summary>
        internal static void ColliderGone(Collider2D collider)
        {
            if (dispatching)
            {
                gonePending.Add(collider);
                return;
            }
            foreach (var pair in contacts.Where(p => ReferenceEquals(p.Value.a, collider) || ReferenceEquals(p.Value.b, collider)).ToArray())
            {
                if (contacts.Remove(pair.Key))
                {
                    SendBoth(pair.Value, "Exit");
                }
            }
        }

        private static void SendBoth(Contact contact, string phase)
        {
            string message = (contact.trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            Send(contact.a, contact.b, message, contact.trigger, phase);
            Send(contact.b, contact.a, message, contact.trigger, phase);
        }

        // To every MonoBehaviour on the collider's object and, for a collider on a child of a body, on the body's object.
        private static void Send(Collider2D self, Collider2D other, string message, bool trigger, string phase)
        {
            object argument = trigger ? other : new Collision2D(self, other, phase == "Exit" ? new ContactPoint2D[0] : ContactPoints(self, other));
            GameObject own = self.gameObject;
            Rigidbody2D body = self.attachedRigidbody;
            Deliver(own, message, argument);
            if (body != null && !ReferenceEquals(body.gameObject, own))
            {
                Deliver(body.gameObject, message, argument);
            }
        }

        private static void Deliver(GameObject target, string message, object argument)
        {
            if (target == null || !target.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in target.components.ToArray())
            {
                if (c is MonoBehaviour && !c.isDestroyed)
                {
                    Engine.CallMessage(c, message, argument);
                }
            }
        }

        private static ContactPoint2D[] ContactPoints(Collider2D self, Collider2D other)
        {
            Bounds a = self.bounds, b = other.bounds;
            float sx = Math.Max(a.min.x - b.max.x, b.min.x - a.max.x);
            float sy = Math.Max(a.min.y - b.max.y, b.min.y - a.max.y);
            int axis = sy >= sx ? 1 : 0, cross = 1 - axis;
            float side = a.center[axis] >= b.center[axis] ? 1f : -1f;
            Vector3 normal = Vector3.zero, point = Vector3.zero;
            normal[axis] = side;
            point[axis] = side > 0f ? b.max[axis] : b.min[axis];
            point[cross] = (Math.Max(a.min[cross], b.min[cross]) + Math.Min(a.max[cross], b.max[cross])) / 2f;
            // A pair gets one contact point, in the middle of the span where the boxes overlap.
            // Unity can report several points for a pair, such as both corners of a box resting
            // flat on another.
            return new[] { new ContactPoint2D(point, normal) };
        }
    }
}
