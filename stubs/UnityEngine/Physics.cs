// Stand-in for the Unity 4 engine's physics: bodies move by their velocity under gravity, 2D bodies
// turn by angularVelocity, and boxes that newly overlap get OnTriggerEnter2D, or in 3D
// OnTriggerEnter or OnCollisionEnter, on both objects. No collision response.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool isKinematic, useGravity = true;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        /// <summary>
        /// Sets the transform at once; Unity's MovePosition instead moves the body during the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector3 value) { transform.position = value; }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Velocity changes immediately, scaled by the frame's deltaTime for Force; Unity
            // applies the force at the next physics step over its fixed timestep.
            velocity += force / mass * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, gravityScale = 1;
        public bool isKinematic;
    }

    /// <summary>A box around the object's position, scaled with it; rotation is not applied.</summary>
    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Vector3 center, size = Vector3.one;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 center, size = new Vector2(1, 1);
    }

    /// <summary>
    /// Carries only the other collider and its object; Unity's Collision also gives contact points
    /// and relative velocity.
    /// </summary>
    public sealed class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    internal static class Physics
    {
        internal static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static readonly HashSet<(Component, Component)> contacts = new HashSet<(Component, Component)>();

        internal static void Step(float dt)
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body != null && !body.isKinematic)
                {
                    if (body.useGravity) body.velocity += gravity * dt;
                    go.transform.position += body.velocity * dt;
                }
                Rigidbody2D body2D = go.GetComponent<Rigidbody2D>();
                if (body2D != null && !body2D.isKinematic)
                {
                    body2D.velocity += (Vector2)(gravity * body2D.gravityScale * dt);
                    go.transform.position += (Vector3)(body2D.velocity * dt);
                    if (body2D.angularVelocity != 0) go.transform.eulerAngles += new Vector3(0, 0, body2D.angularVelocity * dt);
                }
            }
            List<Component> colliders = new List<Component>();
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (Enabled(c)) colliders.Add(c);
            HashSet<(Component, Component)> now = new HashSet<(Component, Component)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Component a = colliders[i], b = colliders[j];
                    if (a is Collider2D != b is Collider2D || !Overlap(a, b)) continue;
                    Component bodyA = Body(a), bodyB = Body(b);
                    if (bodyA == null && bodyB == null || bodyA == bodyB) continue;
                    now.Add((a, b));
                    if (!contacts.Contains((a, b))) Enter(a, b);
                }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Enter(Component a, Component b)
        {
            if (a is Collider2D)
            {
                a.gameObject.SendMessage("OnTriggerEnter2D", b);
                b.gameObject.SendMessage("OnTriggerEnter2D", a);
            }
            else if (((Collider)a).isTrigger || ((Collider)b).isTrigger)
            {
                a.gameObject.SendMessage("OnTriggerEnter", b);
                b.gameObject.SendMessage("OnTriggerEnter", a);
            }
            else
            {
                a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = (Collider)b });
                b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = (Collider)a });
            }
        }

        static bool Enabled(Component c) { return c is Collider2D c2 && c2.enabled || c is Collider c3 && c3.enabled; }

        /// <summary>The body a collider moves with: on its object or the nearest parent.</summary>
        static Component Body(Component c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                Component body = c is Collider2D ? t.GetComponent<Rigidbody2D>() : (Component)t.GetComponent<Rigidbody>();
                if (body != null) return body;
            }
            return null;
        }

        internal static void Box(Component c, out Vector3 center, out Vector3 size)
        {
            Vector3 scale = c.transform.lossyScale;
            scale = new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z));
            if (c is Collider2D c2)
            {
                center = c.transform.position + Vector3.Scale(c2.center, scale);
                size = Vector3.Scale(new Vector3(c2.size.x, c2.size.y, float.PositiveInfinity), scale);
            }
            else
            {
                Collider c3 = (Collider)c;
                center = c.transform.position + Vector3.Scale(c3.center, scale);
                size = Vector3.Scale(c3.size, scale);
            }
        }

        static bool Overlap(Component a, Component b)
        {
            Vector3 ca, sa, cb, sb;
            Box(a, out ca, out sa);
            Box(b, out cb, out sb);
            return Mathf.Abs(ca.x - cb.x) * 2 < sa.x + sb.x && Mathf.Abs(ca.y - cb.y) * 2 < sa.y + sb.y
                && (a is Collider2D || Mathf.Abs(ca.z - cb.z) * 2 < sa.z + sb.z);
        }

        /// <summary>The enabled collider under a world point, nearest the camera first.</summary>
        internal static GameObject Pick(Vector3 point)
        {
            GameObject best = null;
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy || best != null && go.transform.position.z >= best.transform.position.z) continue;
                foreach (Component c in go.components)
                {
                    if (!Enabled(c)) continue;
                    Vector3 center, size;
                    Box(c, out center, out size);
                    if (Mathf.Abs(point.x - center.x) * 2 <= size.x && Mathf.Abs(point.y - center.y) * 2 <= size.y) best = go;
                }
            }
            return best;
        }
    }
}
