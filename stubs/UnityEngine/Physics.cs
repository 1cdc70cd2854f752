// Stand-in for the Unity engine, written for this project: bodies, colliders and a raycast against
// box colliders. There is no physics simulation: a velocity is kept but moves nothing, and contacts
// are messages that the host sends with GameObject.SendMessage.
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
        FreezeAll = 7
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;
        public float mass = 1;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime);
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
    }

    /// <summary>
    /// A contact, made by the host from the other object's collider.
    /// </summary>
    public class Collision2D
    {
        public Collision2D(Collider2D other)
        {
            collider = other;
        }

        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The nearest BoxCollider2D of an active object on a layer in the mask that the ray meets
        /// within distance; a box that holds the origin is met at once.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            RaycastHit2D nearest = default;
            float nearestEnter = float.MaxValue;
            foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D>())
            {
                if ((layerMask & (1 << box.gameObject.layer)) == 0)
                {
                    continue;
                }
                Vector3 scale = box.transform.localScale;
                Vector2 center = (Vector2)box.transform.position + box.offset;
                Vector2 half = new Vector2(box.size.x * Math.Abs(scale.x), box.size.y * Math.Abs(scale.y)) / 2;
                float enter = 0;
                float exit = distance;
                if (Slab(origin.x, d.x, center.x - half.x, center.x + half.x, ref enter, ref exit)
                    && Slab(origin.y, d.y, center.y - half.y, center.y + half.y, ref enter, ref exit)
                    && enter < nearestEnter)
                {
                    nearestEnter = enter;
                    nearest.collider = box;
                }
            }
            return nearest;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float exit)
        {
            if (direction == 0)
            {
                return origin >= min && origin <= max;
            }
            float a = (min - origin) / direction;
            float b = (max - origin) / direction;
            enter = Math.Max(enter, Math.Min(a, b));
            exit = Math.Min(exit, Math.Max(a, b));
            return enter <= exit;
        }
    }
}
