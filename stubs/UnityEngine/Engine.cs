// Stand-in for the Unity engine's player loop: the scene's objects, the messages sent to behaviours,
// coroutines and Invoke on game time, the frame, scene loading, and the engine's static services
// (Application, Time, Input, Screen, PlayerPrefs, Resources, QualitySettings, Debug).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: it builds scenes, feeds touches and runs frames.</summary>
    public static class Engine
    {
        /// <summary>
        /// Runs the scene by hand. Each call to Frame advances game time by a fixed sixtieth of a
        /// second, scaled by Time.timeScale. It then sends Start, Update and OnGUI to awake,
        /// enabled behaviours on active objects, resumes coroutines and due Invoke calls, and
        /// performs any queued scene load last. Awake and OnEnable go out when an object enters the
        /// running scene, becomes active or gains a behaviour. While a scene builder runs they are
        /// held back, then sent to the new objects once it ends.
        /// </summary>
        public const float FrameTime = 1f / 60f;
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<string> levels = new List<string>();
        internal static string pendingLevel;
        static bool loading;
        internal static long frame;
        internal static double time, realtime;

        /// <summary>Every object in the scene, in creation order.</summary>
        public static IEnumerable<GameObject> Live() { return scene.Where(g => !g.destroyed).ToArray(); }

        /// <summary>Back to a clean engine: no objects, scenes, prefs, time or touches.</summary>
        public static void Reset()
        {
            foreach (GameObject g in scene.ToArray()) DestroyObject(g);
            scene.Clear(); coroutines.Clear(); invokes.Clear(); builders.Clear(); levels.Clear();
            pendingLevel = null; loading = false; frame = 0; time = realtime = 0;
            Time.timeScale = 1; Time.deltaTime = 0;
            Application.loadedLevel = 0;
            PlayerPrefs.DeleteAll();
            QualitySettings.level = 0;
            Input.touches = new Touch[0];
            Input.SetTouches();
        }

        /// <summary>Takes an object out of the scene, as a prefab the host keeps for Instantiate.</summary>
        public static GameObject Prefab(GameObject g)
        {
            foreach (GameObject part in Tree(g)) { scene.Remove(part); part.inScene = false; }
            return g;
        }

        internal static void Add(GameObject g) { scene.Add(g); g.inScene = true; }

        static IEnumerable<GameObject> Tree(GameObject g)
        {
            yield return g;
            foreach (Transform c in g.transform.children.ToArray())
                foreach (GameObject d in Tree(c.gameObject)) yield return d;
        }

        internal static GameObject Copy(GameObject source, Transform parent)
        {
            GameObject copy = new GameObject(source.name + (parent == null ? "(Clone)" : string.Empty));
            copy.tag = source.tag;
            copy.activeSelf_ = source.activeSelf_;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                copy.Attach(c.Copy());
            if (parent != null) copy.transform.parent = parent;
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = Copy(child.gameObject, copy.transform);
                childCopy.transform.localPosition = child.localPosition;
            }
            return copy;
        }

        static void Wake(GameObject g)
        {
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
            {
                if (b.destroyed || g.destroyed || !g.activeInHierarchy) continue;
                if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
                if (b.enabled && !b.destroyed) Call(b, "OnEnable", null);
            }
        }

        internal static void Added(Behaviour b)
        {
            if (loading || !b.gameObject.inScene || !b.gameObject.activeInHierarchy) return;
            b.awoken = true;
            Call(b, "Awake", null);
            if (b.enabled) Call(b, "OnEnable", null);
        }

        /// <summary>An object that enters the running scene or becomes active: Awake and OnEnable for it and its children.</summary>
        internal static void Activated(GameObject g)
        {
            if (loading || !g.inScene) return;
            foreach (GameObject part in Tree(g).Where(p => p.activeInHierarchy).ToArray()) Wake(part);
        }

        internal static void Deactivating(GameObject g, bool wasActive)
        {
            if (!wasActive || loading || !g.inScene) return;
            foreach (GameObject part in Tree(g).Where(p => p.activeInHierarchy).ToArray())
                foreach (Behaviour b in part.components.OfType<Behaviour>().ToArray())
                {
                    if (b.enabled && b.awoken) Call(b, "OnDisable", null);
                    StopCoroutines(b as MonoBehaviour, null);
                }
        }

        internal static void DestroyObject(GameObject g)
        {
            foreach (GameObject part in Tree(g).ToArray())
            {
                if (part.destroyed) continue;
                if (part.activeInHierarchy && part.inScene)
                    foreach (Behaviour b in part.components.OfType<Behaviour>())
                        if (b.enabled && b.awoken) Call(b, "OnDisable", null);
                part.destroyed = true;
                foreach (Component c in part.components) { c.destroyed = true; StopCoroutines(c as MonoBehaviour, null); }
                scene.Remove(part);
            }
            g.transform.parent?.children.Remove(g.transform);
        }

        internal static void DestroyComponent(Component c)
        {
            if (c is Behaviour b && b.enabled && b.awoken && c.gameObject.activeInHierarchy) Call(b, "OnDisable", null);
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            StopCoroutines(c as MonoBehaviour, null);
        }

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
            return methods[(type, name)] = found;
        }

        /// <summary>Calls a message by name, whatever its access. False when the behaviour has no such method.</summary>
        internal static bool Call(Behaviour b, string name, object value)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null) return false;
            object result = Invoke(b, m, value);
            if (result is IEnumerator routine && b is MonoBehaviour mb) StartCoroutine(mb, routine, null);
            return true;
        }

        internal static object Invoke(Behaviour b, string name, object value) { return Invoke(b, Method(b.GetType(), name), value); }

        static object Invoke(Behaviour b, MethodInfo m, object value)
        {
            try { return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext()) { c.done = true; return; }
            c.resumeFrame = frame + 1;
            c.resumeAt = c.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && (methodName == null || c.methodName == methodName)))
                c.done = true;
        }

        internal static void Schedule(MonoBehaviour owner, string method, float delay) { invokes.Add((owner, method, time + delay)); }

        static IEnumerable<Behaviour> Running()
        {
            foreach (GameObject g in Live())
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
                    if (!b.destroyed && b.enabled && g.activeInHierarchy && b.awoken) yield return b;
        }

        /// <summary>One frame: Start, Update, coroutines and Invoke, OnGUI, then a pending scene load.</summary>
        public static void Frame()
        {
            frame++;
            realtime += FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            Input.BeginFrame();
            // No LateUpdate or FixedUpdate is ever sent in this stub, unlike Unity, which calls
            // LateUpdate after every Update and FixedUpdate on the physics step.
            foreach (Behaviour b in Running().ToArray())
                if (!b.started && !b.destroyed) { b.started = true; Call(b, "Start", null); }
            foreach (Behaviour b in Running().ToArray())
                if (b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update", null);
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && frame >= c.resumeFrame && time >= c.resumeAt) Step(c);
            coroutines.RemoveAll(c => c.done);
            foreach (var call in invokes.Where(i => time >= i.at).ToArray())
            {
                invokes.Remove(call);
                if (call.owner) Call(call.owner, call.method, null);
            }
            GUI.BeginFrame();
            foreach (Behaviour b in Running().ToArray())
                if (b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnGUI", null);
            if (pendingLevel != null) Load();
        }

        static void Load()
        {
            string level = pendingLevel;
            pendingLevel = null;
            foreach (GameObject g in Live().Where(g => g.transform.parent == null && !g.kept).ToArray()) DestroyObject(g);
            Application.loadedLevel = levels.IndexOf(level);
            List<GameObject> before = Live().ToList();
            loading = true;
            try { builders[level](); }
            finally { loading = false; }
            foreach (GameObject g in Live().Except(before).Where(g => g.activeInHierarchy).ToArray()) Wake(g);
        }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, WindowsEditor, IPhonePlayer, Android }

    public static class Application
    {
        /// <summary>
        /// Always Android in this stub, whereas Unity reports the platform the player actually runs
        /// on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static int loadedLevel { get; internal set; }

        /// <summary>For the host: the builder of a scene, whose index is the order of registration.</summary>
        public static void RegisterLevel(string name, Action builder)
        {
            if (!Engine.levels.Contains(name)) Engine.levels.Add(name);
            Engine.builders[name] = builder;
        }

        public static void LoadLevel(string name) { Engine.pendingLevel = name; }
        public static void LoadLevel(int index) { LoadLevel(Engine.levels[index]); }
        /// <summary>
        /// Queues the same end-of-frame load as LoadLevel and returns nothing, unlike Unity, which
        /// loads in the background and returns an AsyncOperation.
        /// </summary>
        public static void LoadLevelAsync(string name) { LoadLevel(name); }
    }

    public static class Time
    {
        public static float time { get { return (float)Engine.time; } }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
        /// <summary>
        /// Has no effect in this stub, since no physics step or FixedUpdate runs.
        /// </summary>
        public static float fixedDeltaTime = 0.02f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static Touch[] touches = new Touch[0];
        static Touch[] next = new Touch[0];
        static Vector2 lastPosition;

        /// <summary>For the host: the touches of the next frame (positions and phases; deltas are worked out).</summary>
        public static void SetTouches(params Touch[] frameTouches) { next = frameTouches; }

        internal static void BeginFrame()
        {
            touches = next.Select(t => { t.deltaTime = Engine.FrameTime; t.deltaPosition = t.phase == TouchPhase.Began ? Vector2.zero : t.position - lastPosition; return t; }).ToArray();
            next = new Touch[0];
            if (touches.Length > 0) lastPosition = touches[0].position;
        }

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static Vector3 mousePosition { get { return touches.Length > 0 ? (Vector3)touches[0].position : (Vector3)lastPosition; } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && touches.Length > 0 && touches[0].phase == TouchPhase.Began; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && touches.Length > 0 && touches[0].phase == TouchPhase.Ended; }
        public static bool GetMouseButton(int button) { return button == 0 && touches.Length > 0; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 640 by 1136 in this stub, unlike Unity, which gives the current screen size.
        /// </summary>
        public static int width { get { return 640; } }
        public static int height { get { return 1136; } }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and vanish on Engine.Reset or when the process ends, unlike
        /// Unity, which keeps them in persistent storage between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Resources
    {
        /// <summary>A texture read from Resources/PATH.png beside the program; null when there is no such file.</summary>
        public static Object Load(string path) { return Load(path, typeof(Texture2D)); }
        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            // Only PNG files, loaded as Texture2D, are found in this stub, and any other asset
            // type gives null, whereas Unity loads any kind of asset from a Resources folder.
            if (!File.Exists(file) || !type.IsAssignableFrom(typeof(Texture2D))) return null;
            byte[] png = File.ReadAllBytes(file);
            // The PNG header's IHDR chunk holds the width and height, big-endian, at bytes 16 and 20.
            int width = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
            int height = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
            return new Texture2D(width, height) { name = Path.GetFileName(path), png = png };
        }
        /// <summary>
        /// Empty in this stub, unlike Unity, which frees the asset's memory.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
        public static void UnloadUnusedAssets() { }
    }

    public static class QualitySettings
    {
        internal static int level;
        public static void SetQualityLevel(int index) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}
