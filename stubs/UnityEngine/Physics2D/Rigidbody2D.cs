// Stand-in for UnityEngine.Rigidbody2D and RigidbodyType2D: a body that Physics2D's step moves by
// its velocity and gravity; it owns the colliders in its hierarchy that have no body of their own.
using System;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2,
    }

    public sealed class Rigidbody2D : Component
    {
        [field: NonSerialized]
        public Vector2 velocity { get; set; }

        [NonSerialized]
        internal Vector2 force;

        public float gravityScale { get; set; } = 1f;

        public float mass { get; set; } = 1f;

        public RigidbodyType2D bodyType { get; set; } = RigidbodyType2D.Dynamic;

        public bool isKinematic
        {
            get => bodyType == RigidbodyType2D.Kinematic;
            set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
        }

        public bool simulated { get; set; } = true;

        public Rigidbody2D()
        {
            Physics2D.Hook();
        }

        /// <summary>ForceMode2D.Force: the next step adds force / mass * fixedDeltaTime to the velocity.</summary>
        public void AddForce(Vector2 force) => this.force += force;

        internal bool live => !isDestroyed && simulated && gameObject.activeInHierarchy;
    }
}
