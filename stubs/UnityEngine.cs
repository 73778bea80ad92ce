// Stand-in for the Unity engine (UnityEngine): value types, objects, components and transforms, with
// Unity's behaviour where the scripts rely on it (destroyed objects read as null, GetComponent finds
// subclasses, SendMessage reaches private methods). Nothing is drawn. The frame loop, scenes and
// Instantiate are in UnityEngine.EngineLoop.cs, the resource table in UnityEngine.Resources.cs and
// the 2D physics in UnityEngine.Physics2D.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }

        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) { this.x = x; this.y = y; z = 0f; }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        // Unity's order: z first, then x, then y (degrees).
        public static Quaternion Euler(Vector3 euler)
        {
            return Axis(euler.y, 0f, 1f, 0f) * Axis(euler.x, 1f, 0f, 0f) * Axis(euler.z, 0f, 0f, 1f);
        }

        public static Quaternion Euler(float x, float y, float z) { return Euler(new Vector3(x, y, z)); }

        static Quaternion Axis(float degrees, float ax, float ay, float az)
        {
            double h = degrees * Math.PI / 360.0;
            float s = (float)Math.Sin(h);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(h));
        }

        public Vector3 eulerAngles
        {
            get
            {
                double ex = Math.Asin(Math.Clamp(2.0 * (w * x - y * z), -1.0, 1.0));
                double ey = Math.Atan2(2.0 * (w * y + x * z), 1.0 - 2.0 * (x * x + y * y));
                double ez = Math.Atan2(2.0 * (w * z + x * y), 1.0 - 2.0 * (x * x + z * z));
                return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
            }
        }

        static float Degrees(double radians)
        {
            double d = radians * 180.0 / Math.PI;
            return (float)(d < 0 ? d + 360.0 : d);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float tx = 2f * (q.y * v.z - q.z * v.y), ty = 2f * (q.z * v.x - q.x * v.z), tz = 2f * (q.x * v.y - q.y * v.x);
            return new Vector3(v.x + q.w * tx + (q.y * tz - q.z * ty),
                               v.y + q.w * ty + (q.z * tx - q.x * tz),
                               v.z + q.w * tz + (q.x * ty - q.y * tx));
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f, 1f); } }

        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static int Abs(int value) { return Math.Abs(value); }

        public static float SmoothStep(float from, float to, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            t = -2f * t * t * t + 3f * t * t;
            return to * t + from * (1f - t);
        }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        // Not in Unity's API under this form: lets tests make the rolls repeatable.
        public static void InitState(int seed) { rng = new System.Random(seed); }

        // The maximum is exclusive, as in Unity's int overload.
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go to standard error in this stub, while Unity shows them in its console and
        /// log.
        /// </summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public static class Input
    {
        // Settable here so that the host can move the pointer (drags).
        public static Vector3 mousePosition { get; set; }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

    public enum SystemLanguage { English, French }

    public static class Application
    {
        // A desktop player; settable so that a test can play another platform.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        public static SystemLanguage systemLanguage
        {
            // Any culture but French reads as English in this stub, while Unity reports the
            // device's language from a much longer list.
            get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "fr" ? SystemLanguage.French : SystemLanguage.English; }
        }

        public static void LoadLevel(string name) { EngineLoop.LoadLevel(name); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction { }

    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return EngineLoop.Instantiate(original, position, rotation);
        }

        public static void Destroy(Object obj) { EngineLoop.DestroyLater(obj, 0f); }
        public static void Destroy(Object obj, float t) { EngineLoop.DestroyLater(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // A child's root is kept in this stub, while Unity applies this only to root objects
            // and warns when given a child.
            if (!IsNull(go)) go.transform.root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in EngineLoop.Live)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T found) return found;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool live; // in the scene; false for the prefab templates of Resources
        internal bool kept;          // DontDestroyOnLoad
        bool active = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool live)
        {
            this.name = name;
            this.live = live;
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            if (live) EngineLoop.Register(this);
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";

        // Stand-in only: a lenient object (a placeholder made for an empty serialized field) adds a
        // component the first time GetComponent asks for one it lacks.
        public bool lenient { get; set; }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            // Deactivating only clears the flag in this stub, while Unity also calls OnDisable on
            // the object's scripts.
            active = value;
            if (value) EngineLoop.Wake(this);
        }

        internal void SetActiveQuietly(bool value) { active = value; }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            if (lenient && EngineLoop.CanAdd(typeof(T))) return (T)(object)EngineLoop.AddFilled(this, typeof(T));
            return default(T);
        }

        // Never adds, even on a lenient object: the host's way to look.
        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return lenient && EngineLoop.CanAdd(type) ? EngineLoop.AddFilled(this, type) : null;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        // Its serialized fields are filled when the frame loop first brings it live, so a builder
        // sets its values first.
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType)) return transform;
            // Awake does not run on adding in this stub, while Unity runs it at once when the
            // object is active.
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineLoop.Live)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public void SendMessage(string methodName) { EngineLoop.Send(this, methodName, null, false, true); }
        public void SendMessage(string methodName, object value) { EngineLoop.Send(this, methodName, value, true, true); }
    }

    public class Component : Object
    {
        internal bool filled; // serialized fields given their placeholders

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName) { EngineLoop.CancelInvoke(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine); }
    }

    // Position composes with the parents' scales (no rotation); rotations are kept as set, the world
    // rotation being the local one.
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Quaternion localRot = Quaternion.identity;
        Vector3 localEuler;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value; localEuler = value.eulerAngles; }
        }

        public Vector3 localEulerAngles
        {
            get { return localEuler; }
            set { localEuler = value; localRot = Quaternion.Euler(value); }
        }

        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }

        public Vector3 lossyScale
        {
            get { return parentTransform is null ? localScale : Mul(parentTransform.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parentTransform is null ? localPosition : parentTransform.position + Mul(parentTransform.lossyScale, localPosition); }
            set { localPosition = parentTransform is null ? value : Div(value - parentTransform.position, parentTransform.lossyScale); }
        }

        public Vector3 forward { get { return localRot * Vector3.forward; } }

        public Vector3 TransformDirection(Vector3 direction) { return localRot * direction; }

        public Transform root { get { return parentTransform is null ? this : parentTransform.root; } }

        // As in Unity, a new parent keeps the world position and scale.
        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public void SetParent(Transform p)
        {
            for (Transform a = p; !(a is null); a = a.parentTransform)
                if (ReferenceEquals(a, this)) return;
            Vector3 pos = position, scale = lossyScale;
            Attach(p);
            localScale = p is null ? scale : Div(scale, p.lossyScale);
            position = pos;
        }

        internal void Attach(Transform p)
        {
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z)); }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
    }

    // Every GameObject's transform is a RectTransform, so UI code finds one on any object.
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            // The anchored position is just the local x and y in this stub, while Unity measures
            // it from the anchors' reference point.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public class Sprite : Object { }

    public class Texture : Object { }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        public Material material { get; set; } = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// Any name is stored in this stub, so an unknown parameter reads back as set. Unity
        /// ignores unknown names with a warning and reads them as false.
        /// </summary>
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
    }

    public class CanvasGroup : Component
    {
        public bool blocksRaycasts { get; set; } = true;
    }
}
