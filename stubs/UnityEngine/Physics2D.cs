// Stand-in for the Unity engine: 2D bodies without collision geometry, colliders, collisions and layers.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;

        public void AddForce(Vector2 force) { velocity += force / mass * Time.fixedDeltaTime; }
        /// <summary>
        /// The position is ignored here, so no torque is added, unlike Unity, which also spins the
        /// body when the point is off its centre of mass.
        /// </summary>
        public void AddForceAtPosition(Vector2 force, Vector2 position) { AddForce(force); }

        internal void Step(float dt)
        {
            if (isKinematic) return;
            velocity += Physics2D.gravity * gravityScale * dt;
            transform.position += (Vector3)(velocity * dt);
            if (angularVelocity != 0) transform.localEulerAngles += new Vector3(0, 0, angularVelocity * dt);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
    public class BoxCollider : Collider { }
    public class Collider2D : Behaviour { }
    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Rigidbody2D rigidbody { get; internal set; }
        public ContactPoint2D[] contacts { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);

        // No collision geometry here: a ray hits nothing.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) { return new RaycastHit2D(); }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };

        public static int NameToLayer(string layerName)
        {
            // An unknown name gets a new layer number here, unlike Unity, which returns -1.
            if (!layers.TryGetValue(layerName, out var n)) layers[layerName] = n = layers.Count + 3;
            return n;
        }
    }
}
