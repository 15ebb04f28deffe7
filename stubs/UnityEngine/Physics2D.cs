// Stand-in for the Unity engine: 2D bodies and colliders, their trigger and collision messages, and the mouse
// messages sent to the collider under the cursor. Nothing bounces: there is no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        internal Vector2 force;

        /// <summary>Adds to the force of the coming fixed step; the mass is 1.</summary>
        public void AddForce(Vector2 force) => this.force += force;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    static class Physics
    {
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static GameObject hovered, dragged;

        static List<Collider2D> Colliders() => Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList();

        /// <summary>Moves the bodies, then sends the messages of the overlaps of each body's circle collider.</summary>
        internal static void Step()
        {
            var bodies = Object.FindObjectsOfType<Rigidbody2D>();
            foreach (var b in bodies)
            {
                b.velocity += (new Vector2(0, -9.81f) * b.gravityScale + b.force) * Engine.FixedStep;
                b.force = new Vector2(0, 0);
                b.transform.position += (Vector3)(b.velocity * Engine.FixedStep);
            }
            var colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            // Only circle colliders on objects with a body are tested, so a box collider only
            // meets such a circle, and never another box. Unity detects every shape pair in which
            // at least one side has a body.
            foreach (var own in bodies.SelectMany(b => b.gameObject.components).OfType<CircleCollider2D>().Where(c => c.enabled))
                foreach (var other in colliders)
                    if (other.gameObject != own.gameObject && Touches(other, own.transform.position, Radius(own)))
                        now.Add(own.id < other.id ? (own, other) : (other, own));
            foreach (var pair in now)
            {
                bool first = !contacts.Contains(pair);
                if (pair.Item1.isTrigger || pair.Item2.isTrigger)
                {
                    if (first) Both(pair, "OnTriggerEnter2D");
                    Both(pair, "OnTriggerStay2D");
                }
                else if (first)
                {
                    // Solid contacts get only the enter message, once. Unity also sends
                    // OnCollisionStay2D and OnCollisionExit2D, but this stub never does, and the
                    // bodies pass through each other.
                    Engine.SendAll(pair.Item1.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = pair.Item2.gameObject });
                    Engine.SendAll(pair.Item2.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = pair.Item1.gameObject });
                }
            }
            // A pair that has a destroyed collider gets no OnTriggerExit2D here. By default Unity
            // sends the exit when a collider is destroyed. A disabled collider drops out of
            // Colliders, so it still gets its exit.
            foreach (var pair in contacts.Where(p => !now.Contains(p) && p.Item1 && p.Item2 && (p.Item1.isTrigger || p.Item2.isTrigger)))
                Both(pair, "OnTriggerExit2D");
            contacts = now;
        }

        static void Both((Collider2D a, Collider2D b) pair, string message)
        {
            Engine.SendAll(pair.a.gameObject, message, pair.b);
            Engine.SendAll(pair.b.gameObject, message, pair.a);
        }

        static float Radius(CircleCollider2D c) =>
            c.radius * Math.Max(Math.Abs(c.transform.localScale.x), Math.Abs(c.transform.localScale.y));

        /// <summary>Whether a circle round the centre (radius 0 for a point) meets the collider.</summary>
        static bool Touches(Collider2D k, Vector2 centre, float radius)
        {
            Vector3 d = (Vector3)centre - k.transform.position;
            if (k is CircleCollider2D circle) return Vector3.Magnitude(new Vector3(d.x, d.y, 0)) < Radius(circle) + radius;
            var box = (BoxCollider2D)k;
            float turn = -k.transform.eulerAngles.z * Mathf.Deg2Rad, cos = MathF.Cos(turn), sin = MathF.Sin(turn);
            float x = d.x * cos - d.y * sin, y = d.x * sin + d.y * cos;
            float hx = box.size.x * Math.Abs(k.transform.localScale.x) / 2, hy = box.size.y * Math.Abs(k.transform.localScale.y) / 2;
            float ox = x - Mathf.Clamp(x, -hx, hx), oy = y - Mathf.Clamp(y, -hy, hy);
            return ox * ox + oy * oy <= radius * radius;
        }

        /// <summary>OnMouseDrag, OnMouseExit and OnMouseOver, for the collider under the cursor nearest the camera.</summary>
        internal static void Mouse()
        {
            var cam = Camera.main;
            GameObject hit = null;
            if (cam)
            {
                Vector2 point = cam.ScreenToWorldPoint(Input.mousePosition);
                foreach (var k in Colliders().Where(k => Touches(k, point, 0)))
                    if (hit == null || k.transform.position.z <= hit.transform.position.z) hit = k.gameObject;
            }
            // OnMouseDown, OnMouseUp, OnMouseEnter and OnMouseUpAsButton are never sent, unlike
            // Unity. A press only picks the object that OnMouseDrag goes to while the button stays
            // held.
            if (Input.GetMouseButtonDown(0)) dragged = hit;
            else if (Input.GetMouseButton(0) && dragged) Engine.SendAll(dragged, "OnMouseDrag");
            else dragged = null;
            if (hovered && hovered != hit) Engine.SendAll(hovered, "OnMouseExit");
            hovered = hit;
            if (hit) Engine.SendAll(hit, "OnMouseOver");
        }
    }
}
