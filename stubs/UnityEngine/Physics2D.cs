// Stands in for the Unity engine (not the engine itself): 2D physics as state only; contacts come from the host.
namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public Vector2 velocity;
        public float rotation;
        public float mass = 1;

        public void AddForce(Vector2 force)
        {
            if (bodyType == RigidbodyType2D.Dynamic) velocity += force / mass;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius;
    }

    public class Collision2D
    {
        public Collision2D(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }
}
