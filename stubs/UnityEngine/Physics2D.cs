// A stand-in for the Unity engine's 2D physics, the plainest that lets the game's scripts run: not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        public Vector2 linearVelocity;
        public bool freezeRotation;
        public float angularVelocity;

        public void AddTorque(float torque)
        {
            if (freezeRotation == false)
            {
                angularVelocity += torque;
            }
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    // An axis-aligned box around its object's position.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
    }

    public static class Physics2D
    {
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static void Simulate(float step)
        {
            List<GameObject> objects = SceneManager.Objects();
            foreach (Rigidbody2D body in objects.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.linearVelocity.y -= 9.81f * body.gravityScale * step;
                body.transform.position = body.transform.position + new Vector3(body.linearVelocity.x, body.linearVelocity.y, 0) * step;
            }
            List<BoxCollider2D> boxes = objects.Select(g => g.GetComponent<BoxCollider2D>()).Where(b => b != null).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i];
                    BoxCollider2D b = boxes[j];
                    Vector3 distance = a.transform.position - b.transform.position;
                    float overlapX = (a.size.x + b.size.x) / 2 - Math.Abs(distance.x);
                    float overlapY = (a.size.y + b.size.y) / 2 - Math.Abs(distance.y);
                    // No layer is checked: unlike Unity's layer collision matrix, boxes on any
                    // layers meet.
                    if (overlapX <= 0 || overlapY <= 0 || (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || a.gameObject.destroyed || b.gameObject.destroyed)
                    {
                        continue;
                    }
                    if (a.isTrigger || b.isTrigger)
                    {
                        Frame.Send(a.gameObject, "OnTriggerEnter2D", b);
                        Frame.Send(b.gameObject, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        // Solid contacts only send messages: unlike Unity, neither body is stopped
                        // or pushed out, so they pass through each other.
                        Vector2 normal = overlapX < overlapY ? new Vector2(distance.x < 0 ? -1 : 1, 0) : new Vector2(0, distance.y < 0 ? -1 : 1);
                        Frame.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject, contacts = new[] { new ContactPoint2D { normal = normal } } });
                        Frame.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject, contacts = new[] { new ContactPoint2D { normal = normal * -1 } } });
                    }
                }
            }
            touching = now;
        }
    }
}
