// Stand-in for the Unity engine: the frame loop on simulated time, the application, logging and JSON.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Runs the scene as the engine does. Each frame: Awake for new components, Start before their
    /// first Update, Update, the coroutines whose wait is over, OnTriggerEnter, then the destroys.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroying = new List<Object>();
        internal static double now;
        static List<Routine> routines = new List<Routine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double resumeAt;
            public bool done;
        }

        /// <summary>An empty scene at time 0.</summary>
        public static void Reset()
        {
            objects.Clear();
            destroying.Clear();
            routines.Clear();
            touching.Clear();
            now = 0;
            SceneManagement.SceneManager.active = default;
        }

        /// <summary>A game object that is not part of the running scene, to be instantiated.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        /// <summary>Sets a serialized field, as the editor's inspector does.</summary>
        public static void Set(Object target, string field, object value) =>
            target.GetType().GetField(field, members).SetValue(target, value);

        /// <summary>Runs the scene for this many seconds of game time.</summary>
        public static void Run(float seconds)
        {
            double end = now + seconds;
            while (now < end)
            {
                Frame();
            }
        }

        static void Frame()
        {
            List<Component> live = Live();
            foreach (Component component in live.Where(c => !c.awoken))
            {
                component.awoken = true;
                Send(component, "Awake");
            }
            foreach (Component component in live.Where(c => !c.started))
            {
                component.started = true;
                Send(component, "Start");
            }
            foreach (Component component in live)
            {
                Send(component, "Update");
            }
            foreach (Routine routine in routines.Where(r => r.owner && now >= r.resumeAt).ToList())
            {
                Step(routine);
            }
            routines.RemoveAll(r => r.done || !r.owner);
            Touch(live.OfType<Collider>().ToList());
            foreach (Object obj in destroying.ToList())
            {
                Discard(obj);
            }
            destroying.Clear();
            now += Time.deltaTime;
        }

        internal static List<Component> Live() =>
            objects.Where(o => o && o.activeSelf).SelectMany(o => o.components).ToList();

        internal static void Send(Component component, string message, params object[] args)
        {
            if (!messages.TryGetValue((component.GetType(), message), out MethodInfo method))
            {
                messages[(component.GetType(), message)] = method = component.GetType().GetMethod(message, members);
            }
            try
            {
                method?.Invoke(component, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            routine.done = !routine.steps.MoveNext();
            // Only WaitForSeconds delays a step; any other yielded value, a nested coroutine
            // included, resumes next frame, where Unity would wait for the nested one to finish.
            routine.resumeAt = now + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        // OnTriggerEnter goes to a trigger's scripts when another collider's object comes within its bounds.
        static void Touch(List<Collider> colliders)
        {
            foreach (Collider trigger in colliders.Where(c => c.isTrigger))
            {
                foreach (Collider other in colliders.Where(c => c.gameObject != trigger.gameObject))
                {
                    // Tests only the other object's position point against this box, with no
                    // Rigidbody needed; Unity's triggers fire when collider volumes overlap and
                    // one side has a Rigidbody.
                    if (!trigger.Contains(other.transform.position))
                    {
                        touching.Remove((trigger, other));
                    }
                    else if (touching.Add((trigger, other)))
                    {
                        trigger.gameObject.components.ToList().ForEach(script => Send(script, "OnTriggerEnter", other));
                    }
                }
            }
        }

        static void Discard(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                objects.Remove(gameObject);
                gameObject.components.ForEach(component => component.destroyed = true);
                gameObject.transform.children.ForEach(child => Discard(child.gameObject));
            }
        }
    }

    public static class Time
    {
        public static float time => (float)Engine.now;
        /// <summary>
        /// Fixed at 1/60 s with the default rate, so a 10 second run is about 600 frames; Unity
        /// measures each frame's real duration instead.
        /// </summary>
        public static float deltaTime => 1f / Application.targetFrameRate;
    }

    public static class Application
    {
        public static int targetFrameRate = 60;
        // The folder for the game's saved data: a setting of the run.
        public static string persistentDataPath = Environment.CurrentDirectory;

        /// <summary>
        /// Only sends OnApplicationQuit to live components and returns; Unity's Application.Quit
        /// ends the player.
        /// </summary>
        public static void Quit() => Engine.Live().ForEach(component => Engine.Send(component, "OnApplicationQuit"));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class JsonUtility
    {
        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };

        /// <summary>
        /// Goes through System.Text.Json, which also writes public settable properties and skips
        /// private fields; Unity's JsonUtility writes fields only, private ones marked
        /// SerializeField included.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static Scene GetActiveScene() => active;

        // The running scene's objects go at the end of the frame; no scene file is read.
        public static void LoadScene(string sceneName)
        {
            Engine.objects.ForEach(Object.Destroy);
            active = new Scene { name = sceneName };
        }
    }
}
