// Stand-in for the Unity engine (not the engine itself): axis-aligned box colliders, trigger
// contacts and the one overlap query that CharacterController2D needs (shared/ENGINE.md).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        internal bool Overlaps(Bounds other)
        {
            Bounds own = bounds;
            return own.min.x < other.max.x && other.min.x < own.max.x && own.min.y < other.max.y && other.min.y < own.max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                var center = transform.position + Vector3.Scale(offset, scale);
                return new Bounds(center, new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), 0));
            }
        }
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        private static List<Collider2D> Active()
        {
            return Engine.Components<Collider2D>().Where(c => c.enabled).ToList();
        }

        /// <summary>Every active, enabled collider that overlaps the box.</summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle)
        {
            var box = new Bounds(point, size);
            return Active().Where(c => c.Overlaps(box)).ToArray();
        }

        // After LateUpdate: each pair on different root objects, one of them at least a trigger,
        // that starts to overlap sends OnTriggerEnter2D to every script on both sides.
        internal static void Contacts()
        {
            var colliders = Active();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.transform.root != b.transform.root && a.Overlaps(b.bounds))
                        now.Add((a, b));
                }
            var entered = now.Where(pair => !contacts.Contains(pair)).ToList();
            contacts.Clear();
            contacts.UnionWith(now);
            foreach (var (a, b) in entered)
            {
                Enter(a, b);
                Enter(b, a);
            }
        }

        private static void Enter(Collider2D self, Collider2D other)
        {
            if (self.destroyed || !self.gameObject.activeInHierarchy)
                return;
            foreach (var script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                Engine.Send(script, "OnTriggerEnter2D", other);
        }
    }
}
