// Stand-in for the Unity engine: a simple 2D physics step with contacts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Moves the bodies, then sends OnCollisionEnter2D to both objects of each pair of boxes that
    /// begins to overlap, where at least one has a Rigidbody2D and their layers collide.
    /// </summary>
    public static class Physics2D
    {
        /// <summary>
        /// Moves each active body by its velocity, then checks each box pair once and sends enter
        /// messages for pairs that did not overlap in the last step.
        /// </summary>
        private static readonly HashSet<(int, int)> _ignoredLayers = new HashSet<(int, int)>();
        private static HashSet<(BoxCollider2D, BoxCollider2D)> _contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            _ignoredLayers.Add((layer1, layer2));
            _ignoredLayers.Add((layer2, layer1));
        }

        internal static void Step()
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
            }

            BoxCollider2D[] boxes = Object.FindObjectsOfType<BoxCollider2D>();
            HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            List<(GameObject, GameObject)> entered = new List<(GameObject, GameObject)>();

            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    GameObject a = boxes[i].gameObject;
                    GameObject b = boxes[j].gameObject;

                    if (!_ignoredLayers.Contains((a.layer, b.layer)) && (a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>()) && Overlap(boxes[i], boxes[j]))
                    {
                        contacts.Add((boxes[i], boxes[j]));

                        if (!_contacts.Contains((boxes[i], boxes[j])))
                        {
                            entered.Add((a, b));
                        }
                    }
                }
            }

            _contacts = contacts;

            foreach ((GameObject a, GameObject b) in entered)
            {
                Send(a, b);
                Send(b, a);
            }
        }

        /// <summary>
        /// Unlike Unity, boxes ignore the transform's rotation and scale, and overlapping bodies
        /// are not pushed apart.
        /// </summary>
        private static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            return System.Math.Abs(d.x) * 2 < a.size.x + b.size.x && System.Math.Abs(d.y) * 2 < a.size.y + b.size.y;
        }

        private static void Send(GameObject to, GameObject other)
        {
            foreach (MonoBehaviour script in to.components.OfType<MonoBehaviour>().ToArray())
            {
                Engine.Send(script, "OnCollisionEnter2D", new Collision2D(other));
            }
        }
    }
}
