// Stand-in for the Unity engine, not Unity itself: only the members this game calls, a frame loop
// with Unity's messages, Instantiate and Destroy, so that the game's own code runs here. What it is
// asked to do (sounds, URLs, the leaderboard, fetches) it prints through Engine.Log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// The host: the scene's root objects, the frame loop, touches, and the log of what was asked.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> Roots = new List<GameObject>();
        public static readonly List<string> History = new List<string>();
        public static bool Quiet;

        public static void Log(string line)
        {
            History.Add(line);
            if (!Quiet) Console.WriteLine(line);
        }

        /// <summary>
        /// Unloads the scene, destroying its objects as Unity does, then empties the log and the
        /// stored prefs, and sets the clock back to frame 0.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject root in Roots.ToList()) Object.Destroy(root);
            History.Clear();
            PlayerPrefs.DeleteAll();
            Time.frameCount = 0;
            Time.time = 0;
            Input.down = Input.up = Input.held = false;
        }

        /// <summary>
        /// Makes an object a prefab template: out of the scene, not updated, shown or found.
        /// </summary>
        public static T Asset<T>(T obj) where T : Object
        {
            GameObject go = obj as GameObject ?? (obj as Component).gameObject;
            Roots.Remove(go);
            go.asset = true;
            return obj;
        }

        /// <summary>
        /// Every active object of the scene, parents before their children.
        /// </summary>
        public static List<GameObject> Active()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in Roots.ToList()) Walk(root, list);
            return list;
        }

        private static void Walk(GameObject go, List<GameObject> list)
        {
            if (!go.activeSelf || go.destroyed) return;
            list.Add(go);
            foreach (Transform child in go.transform) Walk(child.gameObject, list);
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Time.frameCount++;
                Time.time += Time.deltaTime;
                foreach (MonoBehaviour c in Active().SelectMany(go => go.components).OfType<MonoBehaviour>().ToList())
                {
                    if (c.destroyed || !c.gameObject.activeInHierarchy) continue;
                    if (!c.started)
                    {
                        c.started = true;
                        Send(c, "Start", null);
                        if (c.destroyed) continue;
                    }
                    Send(c, "Update", null);
                }
                Input.down = Input.up = false;
            }
        }

        /// <summary>
        /// A touch at a screen point in flash px from the top left: one frame down, one frame up.
        /// </summary>
        public static void Tap(float x, float y)
        {
            Input.mousePosition = new Vector3(x, Screen.height - y, 0);
            Input.down = Input.held = true;
            Step();
            Input.held = false;
            Input.up = true;
            Step();
        }

        /// <summary>
        /// The touch on an object's collider: OnMouseDown, then OnMouseUp, then a frame.
        /// </summary>
        public static void Click(GameObject go)
        {
            go.SendMessage("OnMouseDown");
            go.SendMessage("OnMouseUp");
            Step();
        }

        /// <summary>
        /// The active objects called NAME, or PARENT/NAME.
        /// </summary>
        public static List<GameObject> Find(string path)
        {
            return Active().Where(go => go.name == path || Path(go).EndsWith("/" + path)).ToList();
        }

        public static string Path(GameObject go)
        {
            Transform parent = go.transform.parent;
            return (parent == null ? "" : Path(parent.gameObject)) + "/" + go.name;
        }

        /// <summary>
        /// Calls the most derived method of that name, private or not: with args null, one taking
        /// no parameter; else one taking the value, or failing that none.
        /// </summary>
        internal static void Send(Component c, string name, object[] args)
        {
            Tuple<Type, string, bool> key = Tuple.Create(c.GetType(), name, args != null);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= (args == null ? 0 : 1))
                        .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
                methods[key] = m;
            }
            if (m == null) return;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        private static readonly Dictionary<Tuple<Type, string, bool>, MethodInfo> methods = new Dictionary<Tuple<Type, string, bool>, MethodInfo>();

        internal static Object Clone(Object original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            CloneTree(original as GameObject ?? ((Component)original).gameObject, null, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (!(pair.Key is Component) || pair.Key is Transform) continue;
                // Only the public instance fields of each component are copied to the clone,
                // unlike Unity, which copies serialized fields, including private ones marked for
                // serialization.
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                        f.SetValue(pair.Value, Map(f.GetValue(pair.Key), map));
            }
            foreach (Component c in map.Values.OfType<MonoBehaviour>()) Send(c, "Awake", null);
            return map[original];
        }

        private static void CloneTree(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            // The clone keeps the original's name, unlike Unity, which appends "(Clone)".
            GameObject go = new GameObject(from.name);
            go.SetActive(from.activeSelf);
            map[from] = go;
            map[from.transform] = go.transform;
            go.transform.localPosition = from.transform.localPosition;
            go.transform.localScale = from.transform.localScale;
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (Component c in from.components.Where(c => !(c is Transform)))
                map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in from.transform) CloneTree(child.gameObject, go.transform, map);
        }

        private static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object clone) ? clone : o;
            if (!(value is Object[] list)) return value;
            System.Array copy = (System.Array)list.Clone();
            for (int i = 0; i < list.Length; i++) copy.SetValue(Map(list[i], map), i);
            return copy;
        }
    }

    public class Object
    {
        private string _name;
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static Object Instantiate(Object original)
        {
            return Engine.Clone(original);
        }

        public static void Destroy(Object obj)
        {
            // Destruction happens at once inside this call, unlike Unity, which delays it until
            // after the current frame's updates. Here a destroyed component stops receiving
            // messages immediately.
            if (obj != null && !obj.destroyed) obj.DestroyNow();
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Active().SelectMany(go => go.components).OfType<T>().FirstOrDefault();
        }

        public override string ToString()
        {
            return name;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;
        private bool active = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Attach(new Transform());
            Engine.Roots.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; no OnEnable or OnDisable is sent, unlike Unity.
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = (T)Attach(new T());
            if (c is MonoBehaviour) Engine.Send(c, "Awake", null);
            return c;
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName, object value = null)
        {
            // A name that no component implements is silently ignored here, unlike Unity, whose
            // default SendMessage logs an error when there is no receiver.
            foreach (Component c in components.ToList()) Engine.Send(c, methodName, new[] { value });
        }

        internal override void DestroyNow()
        {
            base.DestroyNow();
            foreach (Transform child in transform) Destroy(child.gameObject);
            foreach (Component c in components.ToList()) Destroy(c);
            transform.SetParent(null, false);
            Engine.Roots.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal override void DestroyNow()
        {
            base.DestroyNow();
            if (this is MonoBehaviour) Engine.Send(this, "OnDestroy", null);
            if (!(this is Transform)) gameObject.components.Remove(this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            Engine.Log(message?.ToString());
        }
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform _parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get { return _parent; } set { SetParent(value, true); } }

        public Vector3 lossyScale
        {
            get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
            set
            {
                if (_parent == null) { localPosition = value; return; }
                Vector3 s = _parent.lossyScale, d = value - _parent.position;
                localPosition = new Vector3(s.x == 0 ? d.x : d.x / s.x, s.y == 0 ? d.y : d.y / s.y, s.z == 0 ? d.z : d.z / s.z);
            }
        }

        /// <summary>
        /// Moves the object under a new parent, last among its children.
        /// </summary>
        public void SetParent(Transform value, bool worldPositionStays)
        {
            Vector3 world = position;
            if (_parent != null) _parent.children.Remove(this);
            else Engine.Roots.Remove(gameObject);
            _parent = value;
            if (value != null) value.children.Add(this);
            else if (!gameObject.asset) Engine.Roots.Add(gameObject);
            if (worldPositionStays) position = world;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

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
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static float Clamp01(float f) { return Math.Max(0, Math.Min(1, f)); }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Time
    {
        /// <summary>
        /// The frame time is fixed at 1/30 second, unlike Unity, which measures it each frame.
        /// Timers and tweens therefore advance the same amount on every Step.
        /// </summary>
        public static float deltaTime = 1f / 30;
        public static float time;
        public static int frameCount;
    }

    public static class Input
    {
        internal static bool down, up, held;
        public static Vector3 mousePosition;
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed here, while Unity reports the device's real size.
        /// </summary>
        public static int width = 480, height = 800;
    }

    public static class Application
    {
        public static void OpenURL(string url) { Engine.Log("open url: " + url); }
    }

    public static class Social
    {
        public static void ShowLeaderboardUI() { Engine.Log("leaderboard: show"); }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
        /// <summary>
        /// Prefs live only in memory and are lost when the process ends, unlike Unity, which writes
        /// them to disk.
        /// </summary>
        public static void Save() { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { Engine.Log("sound: " + clip?.name); }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Material
    {
        public Texture mainTexture;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Renderer : Component
    {
        private Material _material;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public Material material { get { return _material ?? (_material = new Material()); } }
    }

    public class MeshRenderer : Renderer { }
    public class MeshFilter : Component { }

    public class BoxCollider2D : Component
    {
        public Vector2 size;
    }

    /// <summary>
    /// The web fetch. Here it fetches at once, so it is done when made; a PNG body becomes a texture
    /// of the size its header gives.
    /// </summary>
    public class WWW
    {
        public readonly string url;
        public string error;
        public byte[] bytes;
        public bool isDone = true;

        public WWW(string url)
        {
            this.url = url;
            try
            {
                using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                    bytes = client.GetByteArrayAsync(url).GetAwaiter().GetResult();
                Engine.Log("image fetched: " + url);
            }
            catch (Exception e)
            {
                error = e.Message;
                Engine.Log("image not fetched: " + url);
            }
        }

        public Texture2D texture
        {
            get
            {
                // Any body of at least 24 bytes yields a texture sized from its header, and
                // shorter bodies yield null. Unity instead gives a small placeholder texture for
                // data it cannot decode.
                if (bytes == null || bytes.Length < 24) return null;
                return new Texture2D { name = url, width = BigEndian(16), height = BigEndian(20) };
            }
        }

        private int BigEndian(int at)
        {
            return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
        }
    }

    public class Texture2D : Texture { }
}
