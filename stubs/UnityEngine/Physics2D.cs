/*
 * Stands in for Unity's 2D physics, headless: circle and box colliders that follow their
 * transform's place, turn and scale; trigger and collision messages after each FixedUpdate pass;
 * overlap and ray queries. Bodies move where MovePosition puts them: no gravity, no response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.PlayerLoop;

namespace UnityEngine
{
    /** A body that scripts move. */
    public class Rigidbody2D : Component
    {
        public float gravityScale { get; set; } = 1;

        public void MovePosition(Vector2 position) => transform.position = new Vector3(position.x, position.y, transform.position.z);
    }

    /** A shape that meets other shapes. */
    public abstract class Collider2D : Component
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        /// <summary>The shape's centre in the world.</summary>
        internal Vector2 Center => (Vector2)transform.position + (Vector2)(transform.rotation * Scaled(offset));

        internal Vector2 Scaled(Vector2 v) => new Vector2(v.x * transform.localScale.x, v.y * transform.localScale.y);

        /// <summary>How far the point lies outside the shape, 0 inside.</summary>
        internal abstract float Distance(Vector2 point);

        /// <summary>How far along the ray the shape starts, or -1 where the ray misses it.</summary>
        internal abstract float Cast(Vector2 origin, Vector2 direction);
    }

    /** A circle collider. */
    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal float Radius => radius * Math.Max(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y));

        internal override float Distance(Vector2 point) => Math.Max(Vector2.Distance(point, Center) - Radius, 0);

        internal override float Cast(Vector2 origin, Vector2 direction)
        {
            var m = origin - Center;
            var b = Vector2.Dot(m, direction);
            var c = Vector2.Dot(m, m) - Radius * Radius;
            var d = b * b - c;
            return c > 0 && (b > 0 || d < 0) ? -1 : Math.Max(-b - MathF.Sqrt(Math.Max(d, 0)), 0);
        }
    }

    /** A box collider, turned with its transform. */
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal Vector2 Half => new Vector2(Math.Abs(Scaled(size).x) / 2, Math.Abs(Scaled(size).y) / 2);
        internal Vector2 AxisX => transform.rotation * Vector3.right;
        internal Vector2 AxisY => transform.rotation * Vector3.up;

        /// <summary>The point in the box's own frame, its centre at zero.</summary>
        internal Vector2 Local(Vector2 point) => new Vector2(Vector2.Dot(point - Center, AxisX), Vector2.Dot(point - Center, AxisY));

        internal override float Distance(Vector2 point)
        {
            var p = Local(point);
            return new Vector2(Math.Max(Math.Abs(p.x) - Half.x, 0), Math.Max(Math.Abs(p.y) - Half.y, 0)).magnitude;
        }

        internal override float Cast(Vector2 origin, Vector2 direction)
        {
            var o = Local(origin);
            var d = new Vector2(Vector2.Dot(direction, AxisX), Vector2.Dot(direction, AxisY));
            float enter = 0, exit = float.MaxValue;
            foreach (var (start, step, half) in new[] { (o.x, d.x, Half.x), (o.y, d.y, Half.y) })
            {
                if (Math.Abs(step) < 1e-6f)
                {
                    if (Math.Abs(start) > half)
                    {
                        return -1;
                    }
                    continue;
                }
                var t1 = (-half - start) / step;
                var t2 = (half - start) / step;
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return enter <= exit ? enter : -1;
        }

        /// <summary>Whether the two boxes overlap, by their separating axes.</summary>
        internal bool Overlaps(BoxCollider2D other)
        {
            foreach (var axis in new[] { AxisX, AxisY, other.AxisX, other.AxisY })
            {
                if (Math.Abs(Vector2.Dot(other.Center - Center, axis)) > Reach(axis) + other.Reach(axis))
                {
                    return false;
                }
            }
            return true;
        }

        private float Reach(Vector2 axis) => Half.x * Math.Abs(Vector2.Dot(AxisX, axis)) + Half.y * Math.Abs(Vector2.Dot(AxisY, axis));
    }

    /** What a collision message tells about the other side. */
    public class Collision2D
    {
        internal Collision2D(Collider2D collider) => this.collider = collider;

        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    /** What a ray met, or a false hit. */
    public struct RaycastHit2D
    {
        public Vector2 point { get; internal set; }
        public Collider2D collider { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    /** Queries and the step of the 2D world. */
    public static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> _touching = new HashSet<(Collider2D, Collider2D)>();

        private static List<Collider2D> Colliders() => Loop.Live().SelectMany(o => o._components).OfType<Collider2D>().ToList();

        /// <summary>Every active collider that the circle overlaps.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => Colliders().Where(c => c.Distance(point) <= radius).ToArray();

        /// <summary>The nearest collider on a layer of the mask that the ray meets within the distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            direction = direction.normalized;
            var hit = new RaycastHit2D();
            var nearest = distance;
            foreach (var collider in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                var t = collider.Cast(origin, direction);
                if (t >= 0 && t <= nearest)
                {
                    nearest = t;
                    hit = new RaycastHit2D { point = origin + direction * t, collider = collider };
                }
            }
            return hit;
        }

        private static bool Overlap(Collider2D a, Collider2D b) => a switch
        {
            CircleCollider2D circle => b.Distance(circle.Center) <= circle.Radius,
            BoxCollider2D box when b is BoxCollider2D other => box.Overlaps(other),
            _ => Overlap(b, a)
        };

        /// <summary>Sends enter, stay and collision messages for the pairs that overlap now.</summary>
        internal static void Step()
        {
            var colliders = Colliders();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (a.gameObject == b.gameObject || !Overlap(a, b))
                    {
                        continue;
                    }
                    touching.Add((a, b));
                    var first = !_touching.Contains((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        var message = first ? "OnTriggerEnter2D" : "OnTriggerStay2D";
                        Loop.Send(a.gameObject, message, b);
                        Loop.Send(b.gameObject, message, a);
                    }
                    else if (first)
                    {
                        Loop.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D(b));
                        Loop.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D(a));
                    }
                }
            }
            _touching = touching;
        }

        internal static void Clear() => _touching.Clear();
    }
}
