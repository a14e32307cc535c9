// A stand-in for the Unity engine (UnityEngine): the built-in components, input, time, scenes, and
// the host's part (Host), which runs frames and sends the physics messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// There is no gravity and nothing integrates it: the forces given add up here.
        /// </summary>
        public Vector2 totalForce { get; set; }

        public void AddForce(Vector2 force) => totalForce += force;
    }

    public class Animator : Behaviour
    {
        // Made on first use, so that each copy of a prefab gets its own.
        private Dictionary<string, bool> bools;

        public void SetBool(string name, bool value) => (bools ??= new Dictionary<string, bool>())[name] = value;

        public bool GetBool(string name) => bools != null && bools.GetValueOrDefault(name);
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Environment.Exit(0);
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public enum KeyCode
    {
        LeftShift
    }

    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>();
        internal static HashSet<string> heldBefore = new HashSet<string>();

        public static bool GetKey(string name) => held.Contains(name);

        public static bool GetKeyDown(string name) => held.Contains(name) && !heldBefore.Contains(name);

        /// <summary>
        /// LeftShift, the only key code that the game uses, is the key named "left shift".
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => GetKeyDown("left shift");

        public static bool GetButtonDown(string buttonName) => GetKeyDown(buttonName);
    }

    /// <summary>
    /// The host's part of the engine: prefabs, an empty scene, and one frame at a time.
    /// </summary>
    public static class Host
    {
        private static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        /// <summary>
        /// A prefab's root: it and what is built under it are copied by Instantiate, and stay out
        /// of the running scene.
        /// </summary>
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        public static void Clear()
        {
            GameObject.all.ForEach(g => g.destroyed = true);
            GameObject.all.Clear();
            touching.Clear();
            Input.held = new HashSet<string>();
        }

        /// <summary>
        /// Runs one frame of the given length with the given keys and buttons held ("d", "Fire1",
        /// "left shift", ...).
        /// </summary>
        public static void Frame(float length, params string[] held)
        {
            Time.frameCount++;
            Time.deltaTime = length * Time.timeScale;
            Input.heldBefore = Input.held;
            Input.held = new HashSet<string>(held);
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started))
            {
                if (Runs(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            Physics();
            foreach (var message in new[] { "Update", "LateUpdate" })
            {
                foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
                {
                    if (Runs(behaviour) && behaviour.started)
                    {
                        Send(behaviour, message);
                    }
                }
            }
            foreach (var gameObject in GameObject.all.Where(Doomed).ToList())
            {
                gameObject.destroyed = true;
                gameObject.transform.parent?.children.Remove(gameObject.transform);
                GameObject.all.Remove(gameObject);
            }
        }

        private static bool Runs(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        private static bool Doomed(GameObject gameObject) => gameObject.doomed || gameObject.transform.parent != null && Doomed(gameObject.transform.parent.gameObject);

        /// <summary>
        /// Two enabled boxes on active objects touch while they overlap, edges included; a pair
        /// that starts or stops touching gets the trigger messages, or the collision ones where
        /// neither is a trigger.
        /// </summary>
        private static void Physics()
        {
            var colliders = Object.FindObjectsOfType<BoxCollider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var gap = colliders[i].transform.position - colliders[j].transform.position;
                    if (MathF.Abs(gap.x) <= (colliders[i].size.x + colliders[j].size.x) / 2 && MathF.Abs(gap.y) <= (colliders[i].size.y + colliders[j].size.y) / 2)
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach (var pair in now.Except(touching))
            {
                Tell(pair, "Enter");
            }
            foreach (var pair in touching.Except(now))
            {
                Tell(pair, "Exit");
            }
            touching = now;
        }

        /// <summary>
        /// Every MonoBehaviour on each of the two objects gets the message, enabled or not.
        /// </summary>
        private static void Tell((BoxCollider2D a, BoxCollider2D b) pair, string change)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (trigger)
                    {
                        Send(behaviour, "OnTrigger" + change + "2D", other);
                    }
                    else
                    {
                        Send(behaviour, "OnCollision" + change + "2D", new Collision2D { gameObject = other.gameObject });
                    }
                }
            }
        }

        /// <summary>
        /// Calls a Unity message by name, private or not, where the component has it.
        /// </summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            var method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// One builder a scene, in build order; the host registers them.
        /// </summary>
        public static readonly List<Action> builders = new List<Action>();

        public static void LoadScene(int sceneBuildIndex)
        {
            Host.Clear();
            builders[sceneBuildIndex]();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}
