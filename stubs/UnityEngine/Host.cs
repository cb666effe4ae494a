// Stand-in for the Unity engine (the host program, not rebuilt): the player's part around the
// scripts. It is told what each scene holds, builds scene 0, runs frames and presses keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static Action[] scenes;
        internal static bool loading;
        private static float fixedTime;

        /// <summary>False once Application.Quit has been called.</summary>
        public static bool running { get; internal set; }
        public static int scene { get; private set; }

        /// <summary>Takes the builders of the scenes by build index, runs the
        /// RuntimeInitializeOnLoadMethod(BeforeSceneLoad) methods, then builds scene 0 and raises
        /// sceneLoaded.</summary>
        public static void Start(params Action[] sceneBuilders)
        {
            scenes = sceneBuilders;
            running = true;
            SceneManager.sceneLoaded += (loaded, mode) => scene = loaded.buildIndex;
            Assembly stubs = typeof(Host).Assembly;
            foreach (Type type in AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == stubs.GetName().Name)).SelectMany(a => a.GetTypes()))
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (method.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()?.loadType == RuntimeInitializeLoadType.BeforeSceneLoad)
                    {
                        method.Invoke(null, null);
                    }
                }
            }
            SceneManager.LoadScene(0);
        }

        /// <summary>One frame of 1/60 s with the given keys down: due Invokes, Start, then FixedUpdate
        /// once for each fixed step that has come due (none, one or several), Update and coroutines.</summary>
        public static void Frame(params string[] keys)
        {
            Input.keysDown = new HashSet<string>(keys);
            Time.deltaTime = 1 / 60f;
            Time.time += Time.deltaTime;
            var waiting = coroutines.ToList();
            foreach (var invoke in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                Send(invoke.owner, invoke.method);
            }
            var behaviours = objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            void SendAll(string message)
            {
                foreach (MonoBehaviour behaviour in behaviours.Where(b => b.enabled && b.gameObject.activeSelf && !b.gameObject.destroyed))
                {
                    if (message != "Start") { Send(behaviour, message); }
                    else if (!behaviour.started) { behaviour.started = true; Send(behaviour, message); }
                }
            }
            SendAll("Start");
            // The step is read again after each one, since a FixedUpdate may change it.
            while (fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                fixedTime += Time.fixedDeltaTime;
                SendAll("FixedUpdate");
            }
            SendAll("Update");
            foreach (var coroutine in waiting)
            {
                if (coroutine.owner.gameObject.destroyed || !coroutine.routine.MoveNext()) { coroutines.Remove(coroutine); }
            }
            Input.keysDown.Clear();
        }

        /// <summary>Runs frames for that much game time, the keys down in the first one; stops early
        /// once Application.Quit has been called.</summary>
        public static void Run(float seconds, params string[] keys)
        {
            float end = Time.time + seconds;
            while (running && Time.time < end)
            {
                Frame(keys);
                keys = new string[0];
            }
        }

        /// <summary>Ends the player: every object is disabled and destroyed, and the engine's state
        /// is set back as at launch.</summary>
        public static void Stop()
        {
            foreach (GameObject gameObject in objects.ToArray()) { Destroy(gameObject); }
            kept.Clear();
            invokes.Clear();
            coroutines.Clear();
            SceneManager.Clear();
            running = false;
            Time.time = fixedTime = 0;
            Time.fixedDeltaTime = 0.02f;
        }

        internal static void Destroy(GameObject gameObject)
        {
            foreach (Component component in gameObject.components)
            {
                if (gameObject.activeSelf && component is Behaviour { enabled: true }) { Send(component, "OnDisable"); }
                Send(component, "OnDestroy");
            }
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            invokes.RemoveAll(i => i.owner.gameObject == gameObject);
        }

        internal static void Awaken(Component component)
        {
            if (!component.awoken) { component.awoken = true; Send(component, "Awake"); }
            if (component is Behaviour { enabled: true }) { Send(component, "OnEnable"); }
        }

        /// <summary>Calls the message method of that name, private ones too, as the engine does.</summary>
        internal static void Send(Component component, string message)
        {
            for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method != null) { method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null); return; }
            }
        }
    }
}
