// Stand-in for Unity's 2D physics and the colliders: no physics engine; bodies keep what is set, queries find nothing.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
    }

    // With no simulation, MovePosition and rotation reach the transform at once.
    public class Rigidbody2D : Component
    {
        float _rotation;

        public bool freezeRotation { get; set; }

        // Degrees about Z; follows the transform when something else has turned it.
        public float rotation
        {
            get
            {
                float z = transform.eulerAngles.z;
                float diff = (z - _rotation) % 360f;
                if (diff < 0f) diff += 360f;
                if (diff > 1E-03f && diff < 360f - 1E-03f) _rotation = z;
                return _rotation;
            }
            set
            {
                _rotation = value;
                transform.rotation = Quaternion.Euler(0f, 0f, value);
            }
        }

        public void MovePosition(Vector2 position)
        {
            transform.position = new Vector3(position.x, position.y, transform.position.z);
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 normal { get; internal set; }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public ContactPoint2D[] contacts { get; internal set; } = new ContactPoint2D[0];
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; set; }

        // True when something was hit.
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => default(RaycastHit2D);
    }
}
