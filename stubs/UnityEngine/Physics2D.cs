// Stand-in for the Unity engine (not Unity's code): 2D physics without forces. Nothing falls or blocks;
// colliders are boxes (a circle is taken as its bounding square) whose contacts the frame loop reports.
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
        }
    }

    public abstract class Collider2D : Component
    {
        public Vector2 offset;
        public bool isTrigger;

        internal abstract Vector2 Metade { get; }

        /// <summary>The boxes overlap or meet edge to edge.</summary>
        internal bool Toca(Collider2D outro)
        {
            Vector2 a = (Vector2)transform.position + offset;
            Vector2 b = (Vector2)outro.transform.position + outro.offset;
            return Math.Abs(a.x - b.x) <= Metade.x + outro.Metade.x + 0.0001f && Math.Abs(a.y - b.y) <= Metade.y + outro.Metade.y + 0.0001f;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Metade => size * 0.5f;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 Metade => new Vector2(radius, radius);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            SceneManager.ignorados.Add((collider1, collider2));
        }
    }
}
