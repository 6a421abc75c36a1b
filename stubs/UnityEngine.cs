/*
 * Stand-in for the Unity engine (UnityEngine): objects, components, the hierarchy of
 * RectTransforms, message methods found by name, a frame loop on simulated time (Start, Update,
 * coroutines, Invoke, tweens, scene loads, destroys), Resources with blank placeholder art and
 * prefabs that the host registers, and the small value types the game uses. It renders nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj) { if (!IsNull(obj)) Host.destroyQueue.Add(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            // Unity applies this only to a root object or a component on one, and warns for a
            // child; this stub walks up from a child and keeps its whole root hierarchy instead.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            Transform root = go.transform;
            while (root.parent != null) root = root.parent;
            root.gameObject.scene = Host.KeptScene;
        }

        /// <summary>
        /// Only a prefab made through Host.Prefab or Host.RegisterPrefab can be copied, and
        /// anything else throws NotSupportedException, unlike Unity, which clones any object or
        /// component. The copy is built afresh by the prefab's builder, so changes made to the
        /// template are not carried over.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object { return (T)Host.Instantiate(original); }

        public static Object FindObjectOfType(Type type)
        {
            foreach (MonoBehaviour mb in Host.behaviours)
                if (type.IsInstanceOfType(mb) && !mb.destroyed && mb.gameObject.activeInHierarchy) return mb;
            foreach (GameObject go in Host.AllObjects())
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && go.activeInHierarchy) return c;
            return null;
        }

    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal string scene;
        internal Func<GameObject> prefabBuilder;   // set on a prefab that the host registered
        private bool _activeSelf = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            // Every object here gets a RectTransform, where Unity gives an object created from
            // code a plain Transform.
            AddComponent<RectTransform>();
            scene = Host.activeScene;
            Host.roots.Add(this);
        }
        internal GameObject(string name, Func<GameObject> builder)
        {
            this.name = name;
            prefabBuilder = builder;
            AddComponent<RectTransform>();
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || prefabBuilder != null || !_activeSelf) return false;
                Transform p = transform.parent;
                return p == null ? Host.roots.Contains(this) : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            bool now = activeInHierarchy;
            if (!was && now) Host.Activate(this);
            if (was && !now) Host.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            c.OnAdded();
            if (c is MonoBehaviour mb)
            {
                Host.behaviours.Add(mb);
                if (activeInHierarchy && Host.building == 0) Host.Wake(mb);
            }
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        /// <summary>
        /// Only an exact name matches here, while Unity also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Host.AllObjects()) if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public void SendMessage(string methodName, object value)
        {
            // A method name that no behaviour has is skipped silently here, while Unity's default
            // SendMessage logs an error for a message with no receiver.
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Host.Call(mb, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        internal virtual void OnAdded() { }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour mb && gameObject.activeInHierarchy && mb.awoken)
                {
                    if (value) { Host.Call(mb, "OnEnable"); Host.QueueStart(mb); }
                    else Host.Call(mb, "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, startQueued;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(co);
            // On an inactive or destroyed object, Step ends the coroutine at once without a
            // message, where Unity logs an error and does not start it.
            Host.Step(co);
            return co;
        }

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new Host.Timer { owner = this, method = methodName, at = Host.time + time });
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal bool done;
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal int framesLoaded;
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public float progress { get; internal set; }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }
        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            // Only the parents' offsets are added; parent scale and rotation, which Unity applies
            // to a world position, are ignored here.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            if (parent != null) parent.children.Remove(this); else Host.roots.Remove(gameObject);
            parent = p;
            if (p != null) p.children.Add(this);
            else { gameObject.scene = Host.activeScene; Host.roots.Add(gameObject); }
            if (worldPositionStays) position = world;
            bool now = gameObject.activeInHierarchy;
            if (!was && now && Host.building == 0) Host.Activate(gameObject);
            if (was && !now) Host.Deactivate(gameObject);
        }

        public Transform Find(string n)
        {
            // Only direct children are searched, by exact name, unlike Unity, which also follows a
            // path such as "a/b".
            foreach (Transform t in children) if (t.gameObject.name == n && !t.destroyed) return t;
            return null;
        }
        public Transform FindChild(string n) { return Find(n); }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    /// <summary>
    /// The host's handle on the stand-in engine: it registers scene builders and prefabs, drives
    /// the frame loop with a fixed step of simulated time and lists what is on the screen.
    /// </summary>
    public static class Host
    {
        internal const string KeptScene = "DontDestroyOnLoad";
        public const float FrameTime = 1f / 30f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static string activeScene = "Boot";
        internal static int building;
        internal static float time;
        internal static AsyncOperation pendingLoad;

        internal class Timer { public MonoBehaviour owner; public string method; public float at; }

        /// <summary>Exceptions thrown by the game's message methods, logged as the engine would.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static string ActiveScene { get { return activeScene; } }

        public static void RegisterScene(string sceneName, Action builder) { scenes[sceneName] = builder; }

        /// <summary>A prefab: a template that Instantiate (and Resources.Load, with a path) builds afresh.</summary>
        public static GameObject Prefab(string prefabName, Func<GameObject> builder) { return new GameObject(prefabName, builder); }
        public static void RegisterPrefab(string path, Func<GameObject> builder)
        {
            prefabs[path] = Prefab(path.Substring(path.LastIndexOf('/') + 1), builder);
        }

        /// <summary>Creates objects as a scene file would: every object wakes once all are built.</summary>
        public static void Build(Action create)
        {
            List<GameObject> before = roots.ToList();
            building++;
            try { create(); } finally { building--; }
            foreach (GameObject go in roots.Except(before).ToList()) if (go.activeInHierarchy) Activate(go);
        }

        internal static Object Instantiate(Object original)
        {
            GameObject template = original as GameObject;
            if (template == null || template.prefabBuilder == null)
                throw new NotSupportedException("Instantiate takes a prefab that the host registered");
            GameObject copy = null;
            Build(() => copy = template.prefabBuilder());
            copy.name = template.name + "(Clone)";
            return copy;
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject root in roots.ToList())
                foreach (GameObject go in Walk(root)) yield return go;
        }

        private static IEnumerable<GameObject> Walk(GameObject go)
        {
            if (go.destroyed) yield break;
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in Walk(child.gameObject)) yield return g;
        }

        /// <summary>Finds an object by name, active or not, as a listener wired in the inspector would.</summary>
        public static GameObject FindAny(string objectName)
        {
            return AllObjects().FirstOrDefault(go => go.name == objectName);
        }

        /// <summary>Every live object in hierarchy order, for a host that shows the screen.</summary>
        public static IEnumerable<GameObject> Objects { get { return AllObjects(); } }

        internal static void Activate(GameObject go)
        {
            if (building > 0) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Wake(mb);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf && !child.destroyed) Activate(child.gameObject);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) { Call(mb, "OnEnable"); QueueStart(mb); }
        }

        internal static void QueueStart(MonoBehaviour mb)
        {
            if (mb.started || mb.startQueued) return;
            mb.startQueued = true;
            startQueue.Add(mb);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && mb.enabled) Call(mb, "OnDisable");
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            coroutines.RemoveAll(co => co.owner.gameObject == go);
        }

        private static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a message method by name, private ones too, the most derived first.</summary>
        internal static void Call(MonoBehaviour target, string method, object arg = null)
        {
            Type type = target.GetType();
            if (!methodCache.TryGetValue((type, method), out MethodInfo mi))
            {
                for (Type t = type; t != null && mi == null; t = t.BaseType)
                    mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                          .FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
                methodCache[(type, method)] = mi;
            }
            if (mi == null) return;
            try
            {
                mi.Invoke(target, mi.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Console.WriteLine("Exception: " + e.InnerException);
            }
        }

        /// <summary>Plays one frame of simulated time.</summary>
        public static void Frame()
        {
            if (pendingLoad != null && pendingLoad.allowSceneActivation && pendingLoad.progress >= 0.9f) LoadNow(pendingLoad);

            List<MonoBehaviour> starting = startQueue.ToList();
            startQueue.Clear();
            foreach (MonoBehaviour mb in starting)
            {
                mb.startQueued = false;
                if (mb.destroyed || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                mb.started = true;
                Call(mb, "Start");
            }

            foreach (MonoBehaviour mb in behaviours.ToList())
                if (mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "Update");

            if (pendingLoad != null && pendingLoad.progress < 0.9f && ++pendingLoad.framesLoaded >= 2) pendingLoad.progress = 0.9f;

            foreach (Coroutine co in coroutines.ToList())
                if (!(co.wait is WaitForEndOfFrame)) Step(co);

            foreach (Timer t in invokes.Where(t => t.at <= time + FrameTime / 2).ToList())
            {
                invokes.Remove(t);
                if (!t.owner.destroyed) Call(t.owner, t.method);
            }

            DG.Tweening.DOTween.Tick(FrameTime);

            foreach (Coroutine co in coroutines.ToList())
                if (co.wait is WaitForEndOfFrame) Step(co);

            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            time += FrameTime;
        }

        /// <summary>Plays frames until that much simulated time has passed.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++) Frame();
        }

        internal static void Step(Coroutine co)
        {
            if (co.done) return;
            if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { Finish(co); return; }
            if (co.wait is AsyncOperation op && !op.isDone) return;
            try
            {
                // Any yielded value other than WaitForEndOfFrame or an unfinished AsyncOperation
                // resumes on the next frame. A yielded IEnumerator or Coroutine is therefore not
                // waited for, as it would be in Unity.
                if (co.routine.MoveNext()) co.wait = co.routine.Current;
                else Finish(co);
            }
            catch (Exception e)
            {
                Errors.Add(e);
                Console.WriteLine("Exception: " + e);
                Finish(co);
            }
        }

        private static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }

        internal static AsyncOperation RequestLoad(string sceneName)
        {
            if (!scenes.ContainsKey(sceneName)) throw new ArgumentException("Scene '" + sceneName + "' is not registered");
            pendingLoad = new AsyncOperation { sceneName = sceneName };
            return pendingLoad;
        }

        private static void LoadNow(AsyncOperation op)
        {
            pendingLoad = null;
            foreach (GameObject root in roots.Where(r => r.scene != KeptScene).ToList()) DestroyNow(root);
            activeScene = op.sceneName;
            Build(scenes[op.sceneName]);
            op.progress = 1f;
            op.isDone = true;
        }

        private static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                if (go.activeInHierarchy) Deactivate(go);
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
                behaviours.RemoveAll(b => b.gameObject == go);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken && mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour m) behaviours.Remove(m);
            }
            else o.destroyed = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Random
    {
        private static System.Random _random = new System.Random();
        public static void InitState(int seed) { _random = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(GameObject)); }

        private static Object Load(string path, Type type)
        {
            // A prefab path that was never registered gives null, as a missing asset does in
            // Unity. Any other type always gives a blank asset named after the last part of the
            // path, cached per type and path, where Unity would return null.
            if (type == typeof(GameObject)) return Host.prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;
            if (!_assets.TryGetValue(type.Name + ":" + path, out Object asset))
            {
                asset = (Object)Activator.CreateInstance(type);
                asset.name = path.Substring(path.LastIndexOf('/') + 1);
                _assets[type.Name + ":" + path] = asset;
            }
            return asset;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }

        /// <summary>The folder that the environment variable UNITY_PERSISTENT_DATA_PATH names.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "kkt-data");
                System.IO.Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string streamingAssetsPath { get { return System.IO.Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
    }

    public static class Time
    {
        /// <summary>
        /// This is always one fixed step of 1/30 s, not a measured frame time as in Unity.
        /// </summary>
        public static float deltaTime { get { return Host.FrameTime; } }
    }

    public static class QualitySettings { public static int vSyncCount { get; set; } }
    public static class Input { public static bool multiTouchEnabled { get; set; } }

    public static class Screen
    {
        public static bool fullScreen { get; set; }
        /// <summary>
        /// The size is fixed at 640 by 1136, whatever the display, while Unity reports the real
        /// screen.
        /// </summary>
        public static int width { get { return 640; } }
        public static int height { get { return 1136; } }
    }

    public static class PlayerPrefs
    {
        // The game stores no preference, so every key reads as its default.
        public static int GetInt(string key) { return 0; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        /// <summary>
        /// Unlike Unity's Vector3.Lerp, which clamps t to 0..1, this stub does not clamp it. For
        /// example, t = 2 from x = 0 to x = 1 gives 2 here and 1 in Unity.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + new Vector3((b.x - a.x) * t, (b.y - a.y) * t, (b.z - a.z) * t); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color blue { get { return new Color(0, 0, 1); } }
        /// <summary>
        /// As in Vector3.Lerp above, t is not clamped here, unlike Unity's Color.Lerp, so t outside
        /// 0..1 gives components beyond either colour.
        /// </summary>
        public static Color Lerp(Color x, Color y, float t)
        {
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public sealed class Sprite : Object { }
    public sealed class AudioClip : Object { }
    public sealed class Material : Object { }

    public sealed class Font : Object
    {
        public Material material { get; set; } = new Material { name = "Font Material" };
    }

    public class Renderer : Component { public Material sharedMaterial { get; set; } }
    public sealed class MeshRenderer : Renderer { }

    public enum TextAnchor { MiddleCenter }

    public sealed class TextMesh : Component
    {
        public string text { get; set; }
        public Font font { get; set; }
        public TextAnchor anchor { get; set; }
        public int fontSize { get; set; }
        public Color color { get; set; }
        internal override void OnAdded() { if (gameObject.GetComponent<Renderer>() == null) gameObject.AddComponent<MeshRenderer>(); }
    }

    public sealed class Canvas : Behaviour { }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }

    /// <summary>
    /// Keeps the parameters it is given. The host may attach to a parameter the event that a
    /// clip would raise: a method sent to this object some time after the parameter takes a value.
    /// </summary>
    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
        private readonly List<(string parameter, object value, float delay, string method)> _events = new List<(string, object, float, string)>();

        public void AddEvent(string parameter, object value, float delay, string method) { _events.Add((parameter, value, delay, method)); }

        public void SetBool(string parameter, bool value) { Set(parameter, value); }
        public void SetInteger(string parameter, int value) { Set(parameter, value); }

        private void Set(string parameter, object value)
        {
            _parameters[parameter] = value;
            foreach (var e in _events)
                if (e.parameter == parameter && Equals(e.value, value))
                {
                    GameObject go = gameObject;
                    DG.Tweening.DOVirtual.DelayedCall(e.delay, () => { if (go) go.SendMessage(e.method, null); });
                }
        }
    }

    /// <summary>A device stand-in: it keeps what it plays and at what volume.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Nothing is heard. isPlaying stays true until Stop even after a clip would have ended,
        /// whereas Unity clears it when a non-looping clip finishes.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    public enum TextureFormat { RGB24 = 3 }

    public sealed class Texture2D : Object
    {
        private Color[] _pixels;
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color[width * height];
        }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        /// <summary>Nothing is rendered, so the screen reads as black.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            for (int y = 0; y < (int)source.height && y + destY < height; y++)
                for (int x = 0; x < (int)source.width && x + destX < width; x++)
                    _pixels[(y + destY) * width + x + destX] = Color.black;
        }

        /// <summary>
        /// This is empty, while Unity uploads the pixels to the graphics device here.
        /// </summary>
        public void Apply() { }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                Array.Copy(_pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
            return block;
        }

        public void SetPixels(Color[] colors) { Array.Copy(colors, _pixels, Math.Min(colors.Length, _pixels.Length)); }

        /// <summary>
        /// The image is always encoded as 8-bit RGB and alpha is dropped, whereas Unity keeps alpha
        /// for a texture that has it, such as one made with the default format of the two-argument
        /// constructor.
        /// </summary>
        public byte[] EncodeToPNG() { return Png.Encode(width, height, _pixels); }
    }

    internal static class Png
    {
        public static byte[] Encode(int width, int height, Color[] pixels)
        {
            var raw = new System.IO.MemoryStream();
            for (int y = height - 1; y >= 0; y--)   // PNG rows run top-down, texture rows bottom-up
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    raw.WriteByte(ToByte(c.r)); raw.WriteByte(ToByte(c.g)); raw.WriteByte(ToByte(c.b));
                }
            }
            var packed = new System.IO.MemoryStream();
            using (var z = new System.IO.Compression.ZLibStream(packed, System.IO.Compression.CompressionLevel.Fastest, true))
                raw.WriteTo(z);

            var png = new System.IO.MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] header = new byte[13];
            WriteInt(header, 0, width); WriteInt(header, 4, height);
            header[8] = 8; header[9] = 2;   // 8 bits, RGB
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static byte ToByte(float v) { return (byte)Math.Clamp((int)Math.Round(v * 255), 0, 255); }

        private static void WriteInt(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        private static void Chunk(System.IO.Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4]; WriteInt(len, 0, data.Length);
            s.Write(len);
            byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(body);
            byte[] crc = new byte[4]; WriteInt(crc, 0, (int)Crc(body));
            s.Write(crc);
        }

        private static uint Crc(byte[] data)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return c ^ 0xFFFFFFFF;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Stand-in for Unity's SceneManager: scenes are built by the host's registered builders.</summary>
    public static class SceneManager
    {
        /// <summary>
        /// An unregistered scene throws ArgumentException through Host.RequestLoad, where Unity
        /// logs an error instead. The load then happens at the start of the next Host.Frame.
        /// </summary>
        public static void LoadScene(string sceneName) { Host.RequestLoad(sceneName).progress = 0.9f; }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Host.RequestLoad(sceneName); }
    }
}

namespace UnityEngine.Analytics
{
    /// <summary>Stand-in for Unity Analytics: prints the event it is given.</summary>
    public static class Analytics
    {
        public static void CustomEvent(string customEventName) { Console.WriteLine("[Analytics] CustomEvent " + customEventName); }
    }
}
