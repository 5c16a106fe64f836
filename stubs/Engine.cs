// Stand-in for the Unity engine's frame loop and services (not Unity's code). Host is the part a
// host program drives: it builds nothing itself, runs frames and feeds input. What a player would
// see or hear is printed on standard output, one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<GameObject, float>> doomed = new List<KeyValuePair<GameObject, float>>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
        }

        /// <summary>Empties the scene, the resources, the preferences and the input, and seeds Random with 0.</summary>
        public static void Reset()
        {
            objects.Clear();
            resources.Clear();
            routines.Clear();
            doomed.Clear();
            touching.Clear();
            PlayerPrefs.ints.Clear();
            Application.loadedLevelName = null;
            Input.Clear();
            Random.seed = 0;
        }

        /// <summary>
        /// Makes an asset that Resources.Load finds at that path. A GameObject leaves the scene
        /// with its children and becomes a prefab.
        /// </summary>
        public static void AddResource(string path, Object asset)
        {
            if (asset is GameObject prefab)
            {
                Remove(prefab);
            }
            resources[path] = asset;
        }

        /// <summary>Mouse button 0 goes down at that screen point for one frame.</summary>
        public static void Click(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.click = true;
            Frame();
        }

        /// <summary>The key goes down for one frame.</summary>
        public static void Press(KeyCode key)
        {
            Input.key = key;
            Frame();
        }

        public static void Run(float seconds)
        {
            for (int frame = 0; frame < Math.Round(seconds / Time.deltaTime); frame++)
            {
                Frame();
            }
        }

        /// <summary>
        /// One frame: Start for new scripts, physics, Update, the coroutines, the animators, then
        /// the timed destroys.
        /// </summary>
        public static void Frame()
        {
            List<MonoBehaviour> scripts = Live<MonoBehaviour>().Where(s => s.enabled).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            Physics.Step();
            foreach (MonoBehaviour script in scripts.Where(s => s.gameObject.inScene))
            {
                Call(script, "Update");
            }
            // Each routine moves one step per frame, whatever value it yields. Unity instead waits
            // out a yielded WaitForSeconds.
            foreach (Routine routine in routines.ToList())
            {
                if (!routine.owner.gameObject.inScene || !routine.body.MoveNext())
                {
                    routines.Remove(routine);
                }
            }
            foreach (Animator animator in Live<Animator>())
            {
                animator.time += Time.deltaTime;
            }
            for (int i = doomed.Count - 1; i >= 0; i--)
            {
                doomed[i] = new KeyValuePair<GameObject, float>(doomed[i].Key, doomed[i].Value - Time.deltaTime);
                if (doomed[i].Value <= 0)
                {
                    Remove(doomed[i].Key);
                    doomed.RemoveAt(i);
                }
            }
            Input.Clear();
        }

        internal static IEnumerable<T> Live<T>() where T : Component
        {
            return objects.ToList().SelectMany(o => o.components.OfType<T>());
        }

        internal static void Say(string line) { Console.WriteLine(line); }

        internal static string Number(float f) { return f.ToString(CultureInfo.InvariantCulture); }

        internal static void Send(GameObject target, string method, object[] args)
        {
            // A script without the method, or with a different parameter count, is skipped
            // silently. Unity's SendMessage reports an error when no script receives the message.
            foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
            {
                Call(script, method, args);
            }
        }

        static void Call(MonoBehaviour script, string method, params object[] args)
        {
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || m.GetParameters().Length != args.Length)
            {
                return;
            }
            try
            {
                m.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                // The script's exception is rethrown and ends the frame here. Unity logs such an
                // exception and carries on with the frame.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            if (body.MoveNext())
            {
                routines.Add(new Routine { owner = owner, body = body });
            }
        }

        internal static void Destroy(GameObject target, float t)
        {
            if (t > 0)
            {
                doomed.Add(new KeyValuePair<GameObject, float>(target, t));
                return;
            }
            // A destroy with no delay takes effect at once. Unity's Destroy completes only after
            // the current Update loop.
            Remove(target);
        }

        /// <summary>
        /// References to a removed object keep working and never compare equal to null, unlike a
        /// destroyed Unity object.
        /// </summary>
        static void Remove(GameObject target)
        {
            target.transform.parent?.children.Remove(target.transform);
            target.transform.parentTransform = null;
            Leave(target);
        }

        static void Leave(GameObject target)
        {
            target.inScene = false;
            objects.Remove(target);
            foreach (Transform child in target.transform.children)
            {
                Leave(child.gameObject);
            }
        }

        /// <summary>Sends OnTriggerEnter to both objects of each pair of colliders that begins to overlap.</summary>
        internal static void Triggers()
        {
            List<Collider> colliders = Live<Collider>().ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.gameObject.rigidbody != null || b.gameObject.rigidbody != null) && Physics.Overlap(a, b))
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            // Only the start of an overlap is sent. Unity would also send
                            // OnTriggerStay and OnTriggerExit.
                            Send(a.gameObject, "OnTriggerEnter", new object[] { b });
                            Send(b.gameObject, "OnTriggerEnter", new object[] { a });
                        }
                    }
                }
            }
            touching = now;
        }
    }

    public enum KeyCode
    {
        Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6,
        Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6
    }

    public static class Input
    {
        internal static KeyCode? key;
        internal static bool click;

        public static Vector3 mousePosition { get; internal set; }
        public static bool anyKeyDown { get { return key != null || click; } }

        public static bool GetKeyDown(KeyCode k) { return key == k; }
        /// <summary>
        /// Only button 0 can be down here. Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && click; }

        internal static void Clear()
        {
            key = null;
            click = false;
        }
    }

    public static class Time
    {
        /// <summary>Fixed: at 200 frames a second an item at 20 units/s moves 0.1 a frame.</summary>
        public static float deltaTime { get { return 0.005f; } }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is always 800 by 600. Unity reports the real window size.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 600; } }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(GameObject)); }

        /// <summary>What the host added at that path, else a blank placeholder (missing art) of the asked type.</summary>
        public static Object Load(string path, Type type)
        {
            Object asset;
            // Unity's Resources.Load returns null when nothing of that type exists at the path.
            if (!Host.resources.TryGetValue(path, out asset) || !type.IsInstanceOfType(asset))
            {
                string name = path.Substring(path.LastIndexOf('/') + 1);
                asset = type == typeof(GameObject) ? new GameObject(name) : (Object)Activator.CreateInstance(type);
                asset.name = name;
                Host.AddResource(path, asset);
            }
            return asset;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are kept in memory only and cleared by Host.Reset. Unity saves PlayerPrefs
        /// between runs.
        /// </summary>
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
            Host.Say("PlayerPrefs " + key + " = " + value);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>Records the level; the scene itself stays.</summary>
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Host.Say("level " + name + " loaded");
        }
    }
}
