// Stand-in for the Unity engine, not Unity itself: the frame loop, input, time and the host's side
// (scene builders, loading, pressed keys, prefabs), written from how the scripts in src/ use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: the console host builds scenes and drives frames through it.
    /// </summary>
    public static class Engine
    {
        public const float deltaTime = 0.02f;

        /// <summary>
        /// Builds the objects of a scene by its name.
        /// </summary>
        public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();

        /// <summary>
        /// The active scene's objects, children included, in the order they were made.
        /// </summary>
        public static readonly List<GameObject> Objects = new List<GameObject>();

        public static string Scene;
        public static double Time;
        public static bool Quit;
        internal static string pendingScene;
        internal static readonly HashSet<string> pressed = new HashSet<string>();
        internal static readonly List<(GameObject obj, double at)> destroying = new List<(GameObject, double)>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double wake;
        }

        /// <summary>
        /// Every object goes, and the builder for the scene, if any, makes the new ones.
        /// </summary>
        public static void Load(string name)
        {
            foreach (GameObject obj in Objects.ToArray())
            {
                Remove(obj);
            }
            routines.Clear();
            destroying.Clear();
            touching.Clear();
            Scene = name;
            pendingScene = null;
            if (Builders.TryGetValue(name, out Action build))
            {
                build();
            }
        }

        /// <summary>
        /// Takes the object and its children out of the scene: never updated, only instantiated.
        /// </summary>
        public static GameObject Prefab(GameObject obj)
        {
            foreach (GameObject o in obj.Tree())
            {
                Objects.Remove(o);
            }
            return obj;
        }

        /// <summary>
        /// A KeyCode name, a virtual button or Mouse0, down for the next frame.
        /// </summary>
        public static void Press(string name)
        {
            pressed.Add(name);
        }

        public static void Frame()
        {
            // What a Start instantiates gets its own Start in the same step.
            List<Behaviour> fresh;
            while ((fresh = Live<Behaviour>().FindAll(b => b.enabled && !b.started)).Count > 0)
            {
                foreach (Behaviour behaviour in fresh)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            Physics();
            foreach (Behaviour behaviour in Live<Behaviour>())
            {
                if (behaviour.started)
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.owner || (Time >= routine.wake && !Advance(routine)))
                {
                    routines.Remove(routine);
                }
            }
            foreach ((GameObject obj, double at) in destroying.ToArray())
            {
                if (at <= Time + 1e-6)
                {
                    destroying.Remove((obj, at));
                    Remove(obj);
                }
            }
            if (pendingScene != null)
            {
                Load(pendingScene);
            }
            pressed.Clear();
            Time += deltaTime;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            if (Advance(routine))
            {
                routines.Add(routine);
            }
        }

        internal static void Send(Component target, string method, object arg = null)
        {
            if (target is Behaviour behaviour && behaviour.enabled && !target.destroyed)
            {
                Type type = target.GetType();
                if (!methods.TryGetValue((type, method), out MethodInfo info))
                {
                    info = methods[(type, method)] = type.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                }
                info?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, info.GetParameters().Length == 0 ? null : new[] { arg }, null);
            }
        }

        /// <summary>
        /// The components of type T in the scene, as a list that later changes leave alone.
        /// </summary>
        internal static List<T> Live<T>()
        {
            return Objects.SelectMany(o => o.components).OfType<T>().ToList();
        }

        /// <summary>
        /// Runs the coroutine up to its next yield; false once it has ended.
        /// </summary>
        private static bool Advance(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                return false;
            }
            routine.wake = Time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : deltaTime) - 1e-6;
            return true;
        }

        private static void Remove(GameObject obj)
        {
            obj.transform.parent = null;
            foreach (GameObject o in obj.Tree().ToArray())
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
                Objects.Remove(o);
            }
        }

        /// <summary>
        /// Moves the rigidbodies, then sends the trigger messages for colliders that start, go on
        /// or stop touching.
        /// </summary>
        private static void Physics()
        {
            foreach (Rigidbody body in Live<Rigidbody>())
            {
                if (body.useGravity)
                {
                    body.velocity.y -= 9.81f * deltaTime;
                }
                body.transform.position += body.velocity * deltaTime;
            }
            List<Collider> colliders = Live<Collider>().FindAll(c => c.enabled);
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && Vector3.Distance(a.transform.position, b.transform.position) < a.reach + b.reach)
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider a, Collider b) in touching.Where(pair => !now.Contains(pair)))
            {
                Touch("OnTriggerExit", a, b);
            }
            foreach ((Collider a, Collider b) in now)
            {
                Touch(touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter", a, b);
            }
            touching = now;
        }

        private static void Touch(string message, Collider a, Collider b)
        {
            a.gameObject.SendMessage(message, b);
            b.gameObject.SendMessage(message, a);
        }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.pressed.Contains(key.ToString());
        }

        public static bool GetMouseButtonDown(int button)
        {
            return Engine.pressed.Contains("Mouse" + button);
        }
    }

    public enum KeyCode
    {
        F,
        Q,
        R
    }

    public static class Time
    {
        public static float deltaTime
        {
            get { return Engine.deltaTime; }
        }

        public static float fixedTime
        {
            get { return (float)Engine.Time; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static bool visible;
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.Quit = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type requiredComponent)
        {
            type = requiredComponent;
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }

    public enum Space
    {
        World,
        Self
    }
}
