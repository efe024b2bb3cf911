// Stand-in for the Unity engine (UnityEngine): not Unity, only the members the game and its start call.
// A named tree of GameObjects, components, the MonoBehaviour life cycle run by Engine, and the small
// services (PlayerPrefs, Resources, JsonUtility, Application, Input, Time) done for real on this machine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // Unity's rule: a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        /// <summary>
        /// Destruction takes effect at once and no OnDestroy is called, whereas Unity destroys at
        /// the end of the frame and calls OnDestroy first.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c) { Engine.Disable(c as MonoBehaviour); c.gameObject?.components.Remove(c); c.destroyed = true; }
        }
        /// <summary>
        /// Any GameObject is marked, child or root, while Unity keeps only root objects across
        /// scene loads and warns for the others.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).persistent = true;

        /// <summary>Each call builds a fresh copy from the prefab's recipe, with its own components and listeners.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            Engine.loading++;
            // Only a prefab from Resources.Register has a recipe to run, so copying any other
            // object throws here, whereas Unity clones any object's current state.
            GameObject copy = ((GameObject)(Object)original).prefab();
            Engine.loading--;
            Engine.Enable(copy);
            return (T)(Object)copy;
        }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            T copy = Instantiate(original);
            ((GameObject)(Object)copy).transform.SetParent(parent, worldPositionStays);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Func<GameObject> prefab;
        internal bool persistent;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.roots.Add(this);
        }
        internal GameObject(string name, Func<GameObject> prefab)
        {
            this.name = name;
            this.prefab = prefab;
            transform = new Transform { gameObject = this };
        }

        public bool activeInHierarchy => activeSelf && !destroyed
            && (transform.parent == null ? Engine.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            Engine.Changed(this, was);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            // While loading is above zero, Awake and OnEnable wait for a later wake, whereas Unity
            // runs Awake inside AddComponent.
            if (c is MonoBehaviour b && activeInHierarchy && Engine.loading == 0) Engine.Wake(b);
            return c;
        }

        /// <summary>
        /// Only root objects are searched, while Unity's Find matches active objects at any depth
        /// of the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.roots.FirstOrDefault(r => r.name == name && r.activeInHierarchy);

        internal void DestroyTree()
        {
            bool was = activeInHierarchy;
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyTree();
            if (was) { activeSelf = false; Engine.Changed(this, true); }
            transform.parent?.children.Remove(transform);
            Engine.roots.Remove(this);
            foreach (Component c in components) c.destroyed = true;
            destroyed = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Nothing here reads this flag: Update still runs and no OnDisable follows when it is
        /// false, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation;

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        /// <summary>World position: the parent's world position plus the parent's scale times the local one.</summary>
        public Vector3 position
        {
            // Rotation plays no part in world position here; Unity also turns the local offset by
            // the parents' rotation.
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 s = parent.lossyScale, d = value - parent.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        /// <summary>
        /// A null parent throws here, where Unity moves the object to the scene root.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            if (parent == null) Engine.roots.Remove(gameObject); else parent.children.Remove(this);
            parent = newParent;
            newParent.children.Add(this);
            if (worldPositionStays) position = world;
            Engine.Changed(gameObject, was);
        }

        public void Rotate(float x, float y, float z) => rotation.eulerAngles += new Vector3(x, y, z);
    }

    public class Coroutine { }
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
    /// <summary>An operation that is already done when it is yielded: the coroutine goes straight on.</summary>
    public class AsyncOperation : YieldInstruction { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + Engine.Ms(time)));
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
        public static void print(object message) => Debug.Log(message);
    }

    public class ScriptableObject : Object { }
    public sealed class Sprite : Object { }
    public sealed class AudioSource : Behaviour
    {
        float level = 1;
        /// <summary>As in Unity, a source made with new sits on no GameObject and has no volume to read or set.</summary>
        public float volume
        {
            get => gameObject == null ? throw new NullReferenceException("an AudioSource made with new") : level;
            set => level = gameObject == null ? throw new NullReferenceException("an AudioSource made with new") : value;
        }
    }
    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// One fixed camera that sits on no GameObject, whereas Unity returns the enabled camera
        /// tagged MainCamera, or null when there is none.
        /// </summary>
        public static Camera main { get; } = new Camera();
        /// <summary>A 1080x1920 screen whose centre is the world origin, one unit a pixel.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x - 540, position.y - 960, position.z);
    }

    /// <summary>
    /// The host's side of the engine: the scene's roots, the script order, and the frame loop that runs
    /// Awake, OnEnable, Start, Update, OnDisable, Invoke and coroutines as Unity does.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> roots = new List<GameObject>();
        public static Action<string> sceneBuilder;
        internal static int loading;
        internal static long now;
        internal static string pendingScene;
        internal static readonly List<(MonoBehaviour target, string method, long at)> invokes = new List<(MonoBehaviour, string, long)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, long at)> routines = new List<(MonoBehaviour, IEnumerator, long)>();
        static readonly List<(Action action, long at)> later = new List<(Action, long)>();
        static readonly Dictionary<Type, int> order = new Dictionary<Type, int>();

        internal static long Ms(float seconds) => (long)Math.Round(seconds * 1000.0);
        public static void SetOrder(Type script, int value) => order[script] = value;
        /// <summary>Runs an action on a later frame, after this many seconds at the least: how a device's answer arrives.</summary>
        internal static void After(float seconds, Action action) => later.Add((action, now + Math.Max(1, Ms(seconds))));

        public static void Reset()
        {
            foreach (GameObject root in roots.ToList()) root.DestroyTree();
            invokes.Clear();
            routines.Clear();
            later.Clear();
            now = 0;
            pendingScene = null;
            Input.Set(new Touch[0], KeyCode.None);
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        /// <summary>Builds a scene with the life cycle held back, then wakes it in script order.</summary>
        public static void Load(string scene)
        {
            loading++;
            try { sceneBuilder(scene); } finally { loading--; }
            SceneManagement.SceneManager.active = scene;
            foreach (MonoBehaviour b in Behaviours()) Wake(b);
        }

        /// <summary>One frame of <paramref name="ms"/> milliseconds with this frame's input.</summary>
        public static void Frame(int ms, Touch[] touches = null, KeyCode key = KeyCode.None, EventSystems.PointerEventData click = null)
        {
            now += ms;
            Time.deltaTime = ms / 1000f;
            Input.Set(touches ?? new Touch[0], key);
            foreach (var l in later.Where(l => l.at <= now).ToList())
            {
                later.Remove(l);
                Try("a device's answer", l.action);
            }
            foreach (MonoBehaviour b in Behaviours())
                if (b.onEnabled && !b.destroyed && !b.started) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in Behaviours())
                if (b.onEnabled && !b.destroyed) Call(b, "Update");
            if (click != null)
                foreach (var handler in All().Where(c => c.gameObject.activeInHierarchy).OfType<EventSystems.IPointerClickHandler>().ToList())
                    Try(handler.GetType().Name + ".OnPointerClick", () => handler.OnPointerClick(click));
            foreach (var i in invokes.Where(i => i.at <= now).ToList())
            {
                invokes.Remove(i);
                if (!i.target.destroyed) Call(i.target, i.method);
            }
            foreach (var r in routines.Where(r => r.at <= now).ToList())
            {
                routines.Remove(r);
                if (!r.owner.destroyed && r.owner.gameObject.activeInHierarchy) Step(r.owner, r.routine);
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                foreach (GameObject root in roots.Where(r => !r.persistent).ToList()) root.DestroyTree();
                invokes.RemoveAll(i => i.target.destroyed);
                routines.RemoveAll(r => r.owner.destroyed);
                Load(scene);
                Frame(ms);
            }
        }

        static IEnumerable<Component> All() => roots.ToList().SelectMany(r => Tree(r.transform)).SelectMany(t => t.gameObject.components.ToList());
        static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(t.children.ToList().SelectMany(Tree));
        static List<MonoBehaviour> Behaviours() => All().OfType<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy)
            .OrderBy(b => order.TryGetValue(b.GetType(), out int o) ? o : 0).ToList();

        internal static void Wake(MonoBehaviour b)
        {
            if (b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (!b.onEnabled && !b.destroyed && b.gameObject.activeInHierarchy) { b.onEnabled = true; Call(b, "OnEnable"); }
        }
        internal static void Disable(MonoBehaviour b)
        {
            if (b == null || !b.onEnabled) return;
            b.onEnabled = false;
            routines.RemoveAll(r => r.owner == b);
            Call(b, "OnDisable");
        }
        static List<MonoBehaviour> Under(GameObject go) => Tree(go.transform).SelectMany(t => t.gameObject.components.OfType<MonoBehaviour>()).ToList();
        internal static void Enable(GameObject go)
        {
            foreach (MonoBehaviour b in Under(go)) Wake(b);
        }
        /// <summary>Runs OnEnable or OnDisable where an object's place in the active hierarchy changed.</summary>
        internal static void Changed(GameObject go, bool wasActive)
        {
            if (loading > 0 || wasActive == go.activeInHierarchy) return;
            if (!wasActive) { Enable(go); return; }
            foreach (MonoBehaviour b in Under(go))
                if (!b.gameObject.activeInHierarchy) Disable(b);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Step(owner, routine);
            return new Coroutine();
        }
        static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            Try(owner.GetType().Name + " coroutine", () =>
            {
                while (routine.MoveNext())
                {
                    if (routine.Current is AsyncOperation) continue;
                    long wait = routine.Current is WaitForSeconds w ? Ms(w.seconds) : 1;
                    routines.Add((owner, routine, now + wait));
                    return;
                }
            });
        }

        static readonly Dictionary<(Type, string), System.Reflection.MethodInfo> methods = new Dictionary<(Type, string), System.Reflection.MethodInfo>();
        static void Call(MonoBehaviour b, string method)
        {
            var key = (b.GetType(), method);
            if (!methods.TryGetValue(key, out var info))
            {
                for (Type t = b.GetType(); info == null && t != null; t = t.BaseType)
                    info = t.GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                        | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = info;
            }
            if (info != null) Try(b.GetType().Name + "." + method, () => info.Invoke(b, null));
        }
        /// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
        static void Try(string where, Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.LogError($"{e.GetType().Name} in {where}: {e.Message}");
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("error: " + message);
    }

    public enum SystemLanguage { Chinese, ChineseSimplified, English, Japanese, Russian }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>Taken from the process's culture, as the device's language.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                // Any Chinese culture gives ChineseSimplified, and every language but Chinese,
                // Japanese and Russian gives English, while Unity reports many more languages.
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "zh": return SystemLanguage.ChineseSimplified;
                    case "ja": return SystemLanguage.Japanese;
                    case "ru": return SystemLanguage.Russian;
                    default: return SystemLanguage.English;
                }
            }
        }
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "Assets", "StreamingAssets");
        /// <summary>The save folder; the environment variable GAME_SAVE_DIR points it elsewhere.</summary>
        public static string persistentDataPath => Environment.GetEnvironmentVariable("GAME_SAVE_DIR") is string dir && dir != ""
            ? dir : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "picture-puzzle");
        /// <summary>
        /// Settable here, and Reset puts it back to the local network; in Unity it is read-only and
        /// follows the device.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Only prints the address; Unity opens it in the browser or a matching app.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[open url] " + url);
    }

    /// <summary>Kept in prefs.json under Application.persistentDataPath, written on each change.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, string> data;
        static Dictionary<string, string> Data
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "prefs.json");
                if (path != file)
                {
                    file = path;
                    data = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
                }
                return data;
            }
        }
        static void Write()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonSerializer.Serialize(data));
        }
        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static void SetInt(string key, int value) { Data[key] = value.ToString(); Write(); }
        public static string GetString(string key) => Data.TryGetValue(key, out string v) ? v : "";
        public static void SetString(string key, string value) { Data[key] = value; Write(); }
        public static void DeleteAll() { Data.Clear(); Write(); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        /// <summary>The start registers each prefab as a recipe that Instantiate runs anew for every copy.</summary>
        public static void Register(string path, Func<GameObject> build) => prefabs[path] = new GameObject(path, build);

        /// <summary>A sprite when Assets/Resources/path.png exists, a registered prefab, or null.</summary>
        public static T Load<T>(string path) where T : Object
        {
            // Only GameObject prefabs and sprites come back; for any other type an existing png
            // makes the Sprite cast throw, whereas Unity loads assets of any type.
            if (typeof(T) == typeof(GameObject)) return prefabs.TryGetValue(path, out GameObject p) ? (T)(Object)p : null;
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path + ".png"))) return null;
            return (T)(Object)new Sprite { name = Path.GetFileName(path) };
        }
    }

    /// <summary>Unity's rules on System.Text.Json: public fields by exact name, unknown keys ignored.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json also writes and reads public properties, which Unity's JsonUtility
        /// skips, and private fields marked SerializeField are left out here though Unity includes
        /// them.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None, D }
    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
    }

    public static class Input
    {
        static Touch[] touches = new Touch[0];
        static KeyCode key;
        internal static void Set(Touch[] frameTouches, KeyCode frameKey) { touches = frameTouches; key = frameKey; }
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        /// <summary>Follows the first touch, as on a phone.</summary>
        public static Vector3 mousePosition => touches.Length > 0 ? (Vector3)touches[0].position : Vector3.zero;
        public static bool GetKeyDown(KeyCode k) => k == key;
        public static bool GetMouseButtonDown(int button) => button == 0 && touches.Length > 0 && touches[0].phase == TouchPhase.Began;
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        // Unity compares vectors within a small tolerance.
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).x * (a - b).x + (a - b).y * (a - b).y + (a - b).z * (a - b).z < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    /// <summary>
    /// Holds only Euler angles; Unity's Quaternion stores x, y, z and w and turns such angles into
    /// them.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    /// <summary>
    /// This attribute does nothing here: AddComponent adds no required component, while Unity adds
    /// it along with the script.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
