// Stand-in for the Unity engine, not Unity's code: the one world that the host drives (frames,
// lifecycle calls, coroutines, scene loading), plus Time, Input, PlayerPrefs, Debug and Application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>
    /// Stand-in only: what Unity does as the host. The example and the tests register the scene
    /// builders, make prefabs, run frames and start the world afresh.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float at;
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>A prefab: kept out of the scene, found by nothing, never updated, only cloned.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        /// <summary>Assigns a private [SerializeField] field, as the scene file would.</summary>
        public static void SetField(Component component, string field, object value) =>
            component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);

        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            routines.Clear();
            PlayerPrefs.DeleteAll();
            Input.heldKeys.Clear();
            Time.Reset();
            SceneManager.Reset();
            Social.Active = new Local();
            AudioListener.volume = 1;
            Application.quitRequested = false;
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / 0.02f);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame(float seconds = 0.02f)
        {
            Time.Advance(seconds);
            List<MonoBehaviour> behaviours = Active().SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => Runs(b) && !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => Runs(b) && b.started))
                Call(behaviour, "Update");
            foreach (Routine routine in routines.ToList())
            {
                if (!routine.owner || !routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
                else if (Time.frameCount > routine.frame && Time.time >= routine.at) Resume(routine);
            }
            foreach (var invoke in invokes.Where(i => Time.time >= i.at).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.owner) Call(invoke.owner, invoke.method);
            }
            while (destroyQueue.Count > 0)
            {
                List<Object> batch = destroyQueue.ToList();
                destroyQueue.Clear();
                batch.ForEach(DestroyNow);
            }
        }

        static bool Runs(MonoBehaviour behaviour) => behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        internal static IEnumerable<GameObject> Active() => objects.Where(go => !go.root.prefab && go.activeInHierarchy).ToList();

        internal static void Call(MonoBehaviour behaviour, string name, object arg = null)
        {
            var key = (behaviour.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // As in Unity, an exception in a script is logged and the frame goes on.
            try { method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 1 ? new[] { arg } : null, null); }
            catch (Exception e) { Debug.Log(e); }
        }

        /// <summary>Awake for each script of an active scene object (and its children) that has not had it.</summary>
        internal static void Awake(GameObject go)
        {
            if (loading || go.root.prefab || !go.activeInHierarchy) return;
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (Transform child in go.transform.children.ToList()) Awake(child.gameObject);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.gameObject.name + "' is inactive!");
                return;
            }
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Resume(routine);
        }

        static void Resume(Routine routine)
        {
            bool running;
            try { running = routine.body.MoveNext(); }
            catch (Exception e) { Debug.Log(e); running = false; }
            if (!running)
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = Time.frameCount;
            routine.at = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                go.transform.children.ToList().ForEach(child => DestroyNow(child.gameObject));
                go.components.ToList().ForEach(DestroyNow);
                go.destroyed = true;
                objects.Remove(go);
                go.transform.parent?.children.Remove(go.transform);
                return;
            }
            var component = (Component)obj;
            if (component is MonoBehaviour behaviour && behaviour.awoken) Call(behaviour, "OnDestroy");
            component.destroyed = true;
            component.gameObject.components.Remove(component);
        }

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad, makes the scene active, then builds
        /// it and wakes its objects, as Unity does on loading a scene file.
        /// </summary>
        internal static void Load(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
                throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            objects.Where(go => !go.transform.parent && !go.keep).ToList().ForEach(DestroyNow);
            SceneManager.Activate(name);
            loading = true;
            try { build(); }
            finally { loading = false; }
            objects.ToList().ForEach(Awake);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;

        internal static void Advance(float seconds)
        {
            frameCount++;
            unscaledDeltaTime = seconds;
            deltaTime = seconds * timeScale;
            time += deltaTime;
            // Advances by the simulated frame length here, not by wall-clock time as in Unity.
            realtimeSinceStartup += seconds;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0;
            frameCount = 0;
            timeScale = 1;
            fixedDeltaTime = 0.02f;
        }
    }

    /// <summary>
    /// Numbered by their order here (Escape is 1, A is 3), unlike Unity's KeyCode, whose values
    /// follow character codes.
    /// </summary>
    public enum KeyCode { None, Escape, Space, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public static class Input
    {
        /// <summary>Stand-in only: the keys the host holds down.</summary>
        public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => heldKeys.Contains(key);
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing here; Unity draws the line in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Application
    {
        /// <summary>Stand-in only: set once Quit has been asked for.</summary>
        public static bool quitRequested;

        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
        /// <summary>
        /// Only sets the flag here and the run goes on, while Unity closes the player application.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;
        public static event Action<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() => active;
        /// <summary>
        /// Here the old scene is destroyed and the new one built and woken within the call; Unity
        /// completes LoadScene only in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.Load(sceneName);

        internal static void Activate(string name)
        {
            Scene previous = active;
            active = new Scene { name = name };
            activeSceneChanged?.Invoke(previous, active);
        }

        internal static void Reset()
        {
            active = default;
            activeSceneChanged = null;
        }
    }
}
