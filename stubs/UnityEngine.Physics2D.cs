// Stand-in for the Unity engine (UnityEngine): plain 2D physics. No gravity and no collision
// response: bodies move by their velocity, and when two boxes start to overlap (world position,
// size times scale) the objects get OnTriggerEnter2D if either collider is a trigger, else
// OnCollisionEnter2D. As in Unity, a collider belongs to the Rigidbody2D on its object or on a
// parent; a pair needs a body for a trigger and a non-kinematic body for a collision.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        Vector2 v;
        bool sleeping;

        public Vector2 velocity { get { return v; } set { v = value; sleeping = false; } }
        public bool isKinematic { get; set; }
        public float angularVelocity { get; set; }

        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }

        // Mass 1: an impulse adds to the velocity, a force adds over the frame.
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (isKinematic) return;
            velocity = v + force * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);
        }

        public void AddTorque(float torque)
        {
            if (!isKinematic) angularVelocity += torque * Time.deltaTime;
        }

        public void Sleep()
        {
            v = new Vector2(0f, 0f);
            angularVelocity = 0f;
            sleeping = true;
        }

        internal bool IsSleeping() { return sleeping; }
    }

    public class Collider2D : Component
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; !(t is null); t = t.parent)
                    foreach (Component c in t.gameObject.components)
                        if (c is Rigidbody2D body) return body;
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D other) { collider = other; }

        public Collider2D collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static partial class EngineLoop
    {
        struct Box { public BoxCollider2D collider; public Rigidbody2D body; public float x, y, hx, hy; }

        static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        static void StepPhysics(float dt)
        {
            List<Box> boxes = new List<Box>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is Rigidbody2D body && !body.IsSleeping() && (body.velocity.x != 0f || body.velocity.y != 0f))
                        go.transform.position = go.transform.position + new Vector3(body.velocity.x * dt, body.velocity.y * dt, 0f);
            }
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is BoxCollider2D box)
                    {
                        Vector3 p = go.transform.position, s = go.transform.lossyScale;
                        boxes.Add(new Box
                        {
                            collider = box, body = box.attachedRigidbody,
                            x = p.x + box.offset.x * s.x, y = p.y + box.offset.y * s.y,
                            hx = Math.Abs(box.size.x * s.x) / 2f, hy = Math.Abs(box.size.y * s.y) / 2f,
                        });
                    }
            }

            HashSet<(int, int)> overlapping = new HashSet<(int, int)>();
            List<(Box, Box, bool)> entering = new List<(Box, Box, bool)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                Box a = boxes[i];
                if (a.body is null) continue;
                for (int j = 0; j < boxes.Count; j++)
                {
                    Box b = boxes[j];
                    if (i == j || ReferenceEquals(a.body, b.body) || (!(b.body is null) && j < i)) continue;
                    if (Math.Abs(a.x - b.x) >= a.hx + b.hx || Math.Abs(a.y - b.y) >= a.hy + b.hy) continue;
                    bool trigger = a.collider.isTrigger || b.collider.isTrigger;
                    if (!trigger && a.body.isKinematic && (b.body is null || b.body.isKinematic)) continue;
                    var key = a.collider.id < b.collider.id ? (a.collider.id, b.collider.id) : (b.collider.id, a.collider.id);
                    overlapping.Add(key);
                    if (!touching.Contains(key)) entering.Add((a, b, trigger));
                }
            }
            touching = overlapping;

            foreach (var (a, b, trigger) in entering)
            {
                if (trigger)
                {
                    Send(a.collider.gameObject, "OnTriggerEnter2D", b.collider, true, false);
                    Send(b.collider.gameObject, "OnTriggerEnter2D", a.collider, true, false);
                }
                else
                {
                    Send(a.collider.gameObject, "OnCollisionEnter2D", new Collision2D(b.collider), true, false);
                    Send(b.collider.gameObject, "OnCollisionEnter2D", new Collision2D(a.collider), true, false);
                }
            }
        }
    }
}
