// Stand-in for the Unity engine, written from this game's calls; it is not the engine's code.
// The host's side: it runs one frame at a time, with a fixed frame time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 0.02f;
        internal static double time;
        internal static readonly HashSet<GameObject> objects = new HashSet<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<(GameObject, double)> destroys = new List<(GameObject, double)>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // A new, empty world, as when the program starts.
        public static void Reset()
        {
            objects.Clear();
            components.Clear();
            destroys.Clear();
            touching.Clear();
            time = 0;
            SceneManager.pending = null;
            Application.hasQuit = false;
            Input.mousePosition = new Vector3();
            Input.SetMouseButton(false);
            Input.EndFrame();
        }

        public static void Frame()
        {
            // Start runs just before a behaviour's first Update; a Start may activate more behaviours.
            List<MonoBehaviour> due;
            while ((due = Active<MonoBehaviour>().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in due.Where(b => b.gameObject.activeInHierarchy))
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }

            foreach (Rigidbody2D body in Active<Rigidbody2D>())
            {
                if (body.constraints != RigidbodyConstraints2D.FreezeAll)
                {
                    // Bodies move by velocity alone here, whereas Unity's Rigidbody2D also applies
                    // gravity, with a default gravity scale of 1.
                    body.transform.position += body.velocity * frameTime;
                }
            }
            Collider2D[] colliders = Active<Collider2D>();
            var overlaps = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    // Here any two overlapping colliders on different objects get trigger
                    // messages. Unity sends OnTriggerEnter2D only when one of the pair is a
                    // trigger and one has a Rigidbody2D.
                    if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].Overlaps(colliders[j]))
                    {
                        overlaps.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach (var (a, b) in overlaps.Except(touching))
            {
                Send(a.gameObject, "OnTriggerEnter2D", b);
                Send(b.gameObject, "OnTriggerEnter2D", a);
            }
            foreach (var (a, b) in touching.Except(overlaps))
            {
                if (!a.gameObject.destroyed && !b.gameObject.destroyed)
                {
                    Send(a.gameObject, "OnTriggerExit2D", b);
                    Send(b.gameObject, "OnTriggerExit2D", a);
                }
            }
            touching = overlaps;

            Camera camera = Active<Camera>().FirstOrDefault();
            if (camera != null)
            {
                Vector3 mouse = camera.ScreenPointToRay(Input.mousePosition).origin;
                foreach (Collider2D collider in colliders)
                {
                    if (collider.Distance(mouse) == 0)
                    {
                        // Every collider under the pointer gets OnMouseOver here, whereas Unity
                        // sends it only to the topmost collider hit.
                        Send(collider.gameObject, "OnMouseOver");
                    }
                }
            }

            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Send("Update");
                }
            }

            time += frameTime;
            foreach (var destroy in destroys.Where(d => d.Item2 <= time).ToList())
            {
                destroys.Remove(destroy);
                Remove(destroy.Item1);
            }
            if (SceneManager.pending != null)
            {
                foreach (GameObject obj in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
                {
                    Remove(obj);
                }
                SceneManager.activeScene = SceneManager.pending;
                SceneManager.pending = null;
                SceneManager.scenes[SceneManager.activeScene]();
            }
            components.RemoveAll(c => c.gameObject.destroyed);
            Input.EndFrame();
        }

        internal static T[] Active<T>() where T : Component
        {
            return components.OfType<T>().Where(c => c.gameObject.activeInHierarchy).ToArray();
        }

        private static void Send(GameObject obj, string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Send(message, args);
            }
        }

        private static void Remove(GameObject obj)
        {
            obj.transform.parent = null;
            Forget(obj);
        }

        private static void Forget(GameObject obj)
        {
            obj.destroyed = true;
            objects.Remove(obj);
            foreach (Transform child in obj.transform.children)
            {
                Forget(child.gameObject);
            }
        }
    }
}
