// Stands in for the Unity engine: physics, input, time, UI text, scenes and the player loop that
// runs a frame, with only the members that the game's scripts call and the host's part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse
    }

    public enum KeyCode
    {
        W, S, A, D, UpArrow, DownArrow, LeftArrow, RightArrow, F, R
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity = velocity + force; //an impulse on a unit mass
        }
    }

    public class Collider : Component
    {
        public float radius = 0.5f; //a sphere about the object's position
        public bool isTrigger;
    }

    public class Collision
    {
        public GameObject gameObject { get; }

        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed here; in Unity it is the time the last frame took.
        /// </summary>
        public static float deltaTime = 1f / 60f;
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        internal static void Hold(KeyCode[] keys) //a key is down in the first frame it is held
        {
            down = new HashSet<KeyCode>(keys.Except(held));
            held = new HashSet<KeyCode>(keys);
        }
    }

    public static class Engine //the player loop, run by the host
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroying = new List<Object>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void Frame(params KeyCode[] keys)
        {
            Input.Hold(keys);
            foreach (Rigidbody rb in Components<Rigidbody>())
            {
                rb.transform.position = rb.transform.position + rb.velocity * Time.deltaTime;
            }
            Collider[] colliders = Components<Collider>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Overlap(colliders[i], colliders[j]);
                }
            }
            Send("Update");
            DestroyNow();
        }

        static void Overlap(Collider a, Collider b)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            // Overlapping bodies are only reported, never pushed apart or stopped, unlike Unity's
            // physics.
            if ((a.transform.position - b.transform.position).magnitude < a.radius + b.radius)
            {
                if (touching.Add((a, b))) //the overlap begins
                {
                    string message = trigger ? "OnTriggerEnter" : "OnCollisionEnter";
                    Send(a.gameObject, message, trigger ? b : (object)new Collision(b.gameObject));
                    Send(b.gameObject, message, trigger ? a : (object)new Collision(a.gameObject));
                }
            }
            else if (touching.Remove((a, b)) && trigger) //a trigger overlap ends
            {
                Send(a.gameObject, "OnTriggerExit", b);
                Send(b.gameObject, "OnTriggerExit", a);
            }
        }

        static T[] Components<T>() => objects.SelectMany(o => o.components.OfType<T>()).ToArray();

        internal static void Send(string message)
        {
            // Messages reach inactive objects too; Unity sends Update and Awake only to active
            // ones.
            foreach (GameObject o in objects.ToArray())
            {
                Send(o, message);
            }
        }

        static void Send(GameObject o, string message, params object[] args) //calls the scripts' methods by name, private ones too
        {
            foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToArray())
            {
                try
                {
                    script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
                }
                catch (TargetInvocationException e) //logged, and the frame goes on, as in the engine
                {
                    Console.Error.WriteLine(script.GetType().Name + "." + message + ": " + e.InnerException.Message);
                }
            }
        }

        internal static void DestroyNow()
        {
            foreach (Object obj in destroying)
            {
                obj.destroyed = true;
                if (obj is GameObject o)
                {
                    objects.Remove(o);
                    o.components.ForEach(c => c.destroyed = true); //its components go with it
                }
                else if (obj is Component c)
                {
                    c.gameObject.components.Remove(c);
                }
            }
            destroying.Clear();
        }

        internal static void Unload()
        {
            destroying.AddRange(objects);
            DestroyNow();
            touching.Clear();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>(); //the host registers the code that builds each scene

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Unload();
            scenes[sceneBuildIndex](); //every field is set here, as the editor's values are
            // Only Awake is sent; Unity also calls Start before a script's first Update.
            Engine.Send("Awake");
        }
    }
}
