// Stand-in for the Unity engine (UnityEngine): the player loop. EngineLoop is not a Unity class: the
// host and the tests step frames with it, register the scenes' builders and list the live objects.
// The rest keeps Unity's behaviour: messages found by name (Awake, Start, Update...), Invoke,
// coroutines, SendMessage, Instantiate, deferred Destroy, LoadLevel, and the placeholders given to
// empty serialized fields (the scene wiring nobody wrote down).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineLoop
    {
        class Invocation { public MonoBehaviour target; public string method; public double due; public float repeat; }
        class Routine { public MonoBehaviour owner; public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>(); public int wakeFrame; public double wakeTime; }

        const double Epsilon = 1e-6;
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static readonly List<Exception> errors = new List<Exception>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        static List<Action> later = new List<Action>();
        static string pendingLevel;
        static bool inStep, building;
        static double now;

        public static int Frame { get; private set; }

        // The live GameObjects (children included, active or not), in creation order: a snapshot.
        public static IReadOnlyList<GameObject> AllObjects { get { return objects.ToArray(); } }

        internal static List<GameObject> Live { get { return objects; } }

        // Exceptions thrown by the game's code during a frame or a message: logged and kept here, as
        // Unity logs them and goes on.
        public static IReadOnlyList<Exception> Errors { get { return errors; } }

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        public static void Run(float seconds, float dt = 1f / 30)
        {
            for (int n = (int)Math.Ceiling(seconds / dt - 1e-4); n > 0; n--) Step(dt);
        }

        public static void Step(float dt)
        {
            if (inStep) throw new InvalidOperationException("EngineLoop.Step is not reentrant");
            inStep = true;
            try
            {
                Frame++;
                now += dt;
                Time.deltaTime = dt;
                List<Action> due = later;
                later = new List<Action>();

                BringLive();
                foreach (GameObject go in objects.ToArray())
                    foreach (MonoBehaviour mb in Behaviours(go))
                        if (mb.started && Running(mb)) CallMessage(mb, "Update");
                RunInvokes();
                RunRoutines();
                Guard(() => DG.Tweening.DOTween.Tick(dt));
                foreach (Action a in due) Guard(a);
                // Physics steps here after Update, coroutines, tweens and deferred actions. Unity
                // runs its physics step, with FixedUpdate, before Update in each frame.
                StepPhysics(dt);
                foreach (var d in destroys.Where(d => d.due <= now + Epsilon).ToList())
                {
                    destroys.Remove(d);
                    DestroyNow(d.obj);
                }
                if (pendingLevel != null)
                {
                    string name = pendingLevel;
                    pendingLevel = null;
                    DoLoadLevel(name);
                }
            }
            finally
            {
                inStep = false;
            }
        }

        // Destroys every object at once and clears all queues; the registered scenes stay.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            later.Clear();
            errors.Clear();
            touching.Clear();
            pendingLevel = null;
            Frame = 0;
            now = 0;
            Time.deltaTime = 0f;
            Input.mousePosition = Vector3.zero;
            Resources.ClearCache();
            DG.Tweening.DOTween.Clear();
        }

        // Runs the action at the next frame.
        internal static void Later(Action a) { later.Add(a); }

        internal static void Register(GameObject go) { objects.Add(go); }

        /// <summary>
        /// Only destruction and the active state count here, and a script's enabled flag is never
        /// looked at. A disabled script therefore still gets Start and Update here, unlike Unity,
        /// which holds back both until the script is enabled.
        /// </summary>
        static bool Running(MonoBehaviour mb) { return !mb.destroyed && mb.gameObject.activeInHierarchy; }

        static IEnumerable<MonoBehaviour> Behaviours(GameObject go)
        {
            return go.destroyed ? Enumerable.Empty<MonoBehaviour>() : go.components.OfType<MonoBehaviour>().ToArray();
        }

        // Fills the new components' serialized fields, then gives Awake to the active ones and Start
        // to those awake (objects made meanwhile get their Start at the next frame).
        static void BringLive()
        {
            bool startDone = false;
            while (true)
            {
                for (int i = 0; i < objects.Count; i++)
                    foreach (Component c in objects[i].components.ToArray())
                        if (!c.filled) Fill(c, false);
                GameObject[] all = objects.ToArray();
                bool work = false;
                foreach (GameObject go in all)
                    foreach (MonoBehaviour mb in Behaviours(go))
                        if (!mb.awoken && Running(mb)) { Awake(mb); work = true; }
                if (!startDone)
                {
                    startDone = true;
                    foreach (GameObject go in all)
                        foreach (MonoBehaviour mb in Behaviours(go))
                            if (mb.awoken && !mb.started && Running(mb))
                            {
                                mb.started = true;
                                if (CallMessage(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
                                work = true;
                            }
                }
                if (!work) return;
            }
        }

        /// <summary>
        /// Awake is sent alone here. Unity follows it at once with OnEnable for an enabled script,
        /// which this method does not send.
        /// </summary>
        static void Awake(MonoBehaviour mb)
        {
            mb.awoken = true;
            CallMessage(mb, "Awake");
        }

        // An object activated or instantiated during play gets its Awake at once, as in Unity; the
        // objects of a scene being built wait for the next frame.
        internal static void Wake(GameObject go)
        {
            if (building || !go.live || go.destroyed || !go.activeInHierarchy) return;
            List<GameObject> tree = new List<GameObject>();
            Collect(go, tree);
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray())
                    if (!c.filled) Fill(c, false);
            foreach (GameObject g in tree)
                foreach (MonoBehaviour mb in Behaviours(g))
                    if (!mb.awoken && Running(mb)) Awake(mb);
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, into);
        }

        // ---- messages ----

        static MethodInfo[] Methods(Type type, string name)
        {
            if (!methodCache.TryGetValue((type, name), out MethodInfo[] found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                    list.AddRange(t.GetMethods(Members).Where(m => m.Name == name && !m.IsGenericMethodDefinition));
                methodCache[(type, name)] = found = list.ToArray();
            }
            return found;
        }

        static object CallMessage(MonoBehaviour mb, string name)
        {
            MethodInfo m = Methods(mb.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
            return m == null ? null : Call(mb, m, null);
        }

        static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Report(e); }
        }

        static void Report(Exception e)
        {
            errors.Add(e);
            Console.Error.WriteLine(e);
        }

        // SendMessage: every MonoBehaviour of an active object, private methods too; the argument is
        // converted to the parameter's type (an int for an enum, and the reverse).
        internal static void Send(GameObject go, string name, object value, bool hasValue, bool requireReceiver)
        {
            bool received = false;
            if (!go.destroyed && go.activeInHierarchy)
                foreach (MonoBehaviour mb in Behaviours(go))
                {
                    MethodInfo m = Methods(mb.GetType(), name)
                        .Where(x => x.GetParameters().Length == 0 || (hasValue && x.GetParameters().Length == 1))
                        .OrderBy(x => x.GetParameters().Length == (hasValue ? 1 : 0) ? 0 : 1)
                        .FirstOrDefault();
                    if (m == null || mb.destroyed) continue;
                    received = true;
                    ParameterInfo[] ps = m.GetParameters();
                    Call(mb, m, ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) });
                }
            if (!received && requireReceiver) Debug.Log("SendMessage " + name + " has no receiver! (" + go.name + ")");
        }

        static object Convert(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            if (type.IsEnum) return Enum.ToObject(type, System.Convert.ToInt64(value, CultureInfo.InvariantCulture));
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { target = mb, method = method, due = now + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.target, mb) && i.method == method);
        }

        // A call made for now still waits for this point of the frame (never runs synchronously); a
        // call added while these run waits for the next frame.
        static void RunInvokes()
        {
            foreach (Invocation inv in invokes.Where(i => i.due <= now + Epsilon).OrderBy(i => i.due).ToList())
            {
                if (!invokes.Contains(inv)) continue;
                if (inv.target.destroyed) { invokes.Remove(inv); continue; }
                if (inv.repeat > 0f) inv.due += inv.repeat;
                else invokes.Remove(inv);
                MethodInfo m = Methods(inv.target.GetType(), inv.method).FirstOrDefault(x => x.GetParameters().Length == 0);
                if (m == null) Debug.Log("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
                else Call(inv.target, m, null);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!Running(mb))
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Routine r = new Routine { owner = mb };
            r.stack.Push(routine);
            Advance(r);
            if (r.stack.Count > 0) routines.Add(r);
            return new Coroutine();
        }

        // Runs up to the next yield: null (or any other value) waits a frame, WaitForSeconds its time,
        // an IEnumerator runs nested.
        static void Advance(Routine r)
        {
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); r.stack.Clear(); return; }
                if (!more) { r.stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { r.stack.Push(nested); continue; }
                r.wakeFrame = Frame + 1;
                r.wakeTime = top.Current is WaitForSeconds w ? now + w.seconds : 0;
                return;
            }
        }

        // Unity stops the coroutines of a deactivated or destroyed object.
        static void RunRoutines()
        {
            foreach (Routine r in routines.ToList())
            {
                if (!Running(r.owner)) { routines.Remove(r); continue; }
                if (Frame < r.wakeFrame || now + Epsilon < r.wakeTime) continue;
                Advance(r);
                if (r.stack.Count == 0) routines.Remove(r);
            }
        }

        // ---- scenes ----

        internal static void LoadLevel(string name)
        {
            if (inStep) pendingLevel = name;
            else DoLoadLevel(name);
        }

        static void DoLoadLevel(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.Log("Level '" + name + "' couldn't be loaded: no scene of that name is registered.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent is null && !go.kept) DestroyNow(go);
            building = true;
            try { Guard(build); }
            finally { building = false; }
        }

        // ---- Destroy ----

        internal static void DestroyLater(Object obj, float t)
        {
            if (!Object.IsNull(obj)) destroys.Add((obj, now + t));
        }

        /// <summary>
        /// The object goes at once, and no OnDisable or OnDestroy is sent to its scripts. Unity
        /// sends OnDestroy to the scripts of a destroyed object that had been active.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                go.transform.Attach(null);
                objects.Remove(go);
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
            }
            else if (obj is Transform)
                Debug.Log("Destroying the transform component is not allowed.");
            else if (obj is Component comp)
            {
                comp.gameObject.components.Remove(comp);
                comp.destroyed = true;
            }
            else
                obj.destroyed = true;
        }

        // ---- Instantiate: a copy of the object and its children; references into the copied tree
        // point into the copy, others are kept. As in Unity, only serialized fields are copied (the
        // others keep the values the constructor gives). ----

        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<(Component from, Component to)> pairs = new List<(Component, Component)>();
            if (source is null)
            {
                Object asset = (Object)Activator.CreateInstance(original.GetType(), true);
                foreach (FieldInfo f in CopiedFields(original.GetType())) f.SetValue(asset, Copy(f.GetValue(original), map));
                asset.name = original.name + "(Clone)";
                return asset;
            }
            GameObject copy = CopyTree(source, null, map, pairs);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            foreach (var (from, to) in pairs)
                foreach (FieldInfo f in CopiedFields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map));
            Wake(copy);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            GameObject go = new GameObject(source.name, true) { tag = source.tag, lenient = source.lenient };
            go.SetActiveQuietly(source.activeSelf);
            Transform from = source.transform, to = go.transform;
            to.Attach(parent);
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.localEulerAngles = from.localEulerAngles;
            to.localRotation = from.localRotation;
            map[source] = go;
            map[from] = to;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform child in from.children) CopyTree(child.gameObject, to, map, pairs);
            return go;
        }

        static object Copy(object value, Dictionary<object, object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            if (value is Array a)
            {
                Array b = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) b.SetValue(Copy(a.GetValue(i), map), i);
                return b;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(value.GetType());
                foreach (object e in list) n.Add(Copy(e, map));
                return n;
            }
            return value;
        }

        // The fields Unity would serialize: a script's public or [SerializeField] fields, and the
        // state of the stand-in's own components, of the kinds Unity serializes.
        static IEnumerable<FieldInfo> CopiedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Members))
                    if (Serializable(f.FieldType) && (t.Assembly == typeof(Object).Assembly || Serialized(f)))
                        yield return f;
        }

        static bool Serialized(FieldInfo f)
        {
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && !f.IsLiteral;
        }

        /// <summary>
        /// Only these types count. A field of one of the game's own [Serializable] classes or
        /// structs is not copied by Instantiate and keeps its constructor value, unlike Unity,
        /// which serializes such fields and copies them.
        /// </summary>
        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Quaternion) || t == typeof(Color)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
        }

        // ---- serialized-field placeholders ----

        // Gives each empty serialized reference field of a script a blank placeholder: a GameObject a
        // new child named after the field; an engine component a new child carrying it; a game script
        // the scene's instance if there is one (a prefab template leaves it for its copies), else a
        // new child carrying it; a Sprite, Texture or Material a blank one; a null array an empty one
        // (null entries are filled one by one, named field + index).
        internal static void Fill(Component c, bool template)
        {
            c.filled = true;
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Members))
                {
                    if (!Serialized(f)) continue;
                    Type ft = f.FieldType;
                    if (typeof(Object).IsAssignableFrom(ft))
                    {
                        if (ReferenceEquals(f.GetValue(c), null))
                        {
                            Object v = Placeholder(c, ft, f.Name, template);
                            if (!ReferenceEquals(v, null)) f.SetValue(c, v);
                        }
                    }
                    else if (ft.IsArray && ft.GetArrayRank() == 1 && typeof(Object).IsAssignableFrom(ft.GetElementType()))
                    {
                        Array a = (Array)f.GetValue(c);
                        if (a == null) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                        else
                            for (int i = 0; i < a.Length; i++)
                                if (ReferenceEquals(a.GetValue(i), null))
                                    a.SetValue(Placeholder(c, ft.GetElementType(), f.Name + i, template), i);
                    }
                }
        }

        static Object Placeholder(Component owner, Type type, string name, bool template)
        {
            if (type == typeof(GameObject)) return Child(owner, name);
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract) return null;
                if (type.Assembly != typeof(Object).Assembly)
                {
                    if (template) return null;
                    foreach (GameObject go in objects)
                        foreach (Component c in go.components)
                            if (type.IsInstanceOfType(c)) return c;
                }
                GameObject child = Child(owner, name);
                return typeof(Transform).IsAssignableFrom(type) ? child.transform : AddFilled(child, type);
            }
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            Object blank = (Object)Activator.CreateInstance(type);
            blank.name = name;
            return blank;
        }

        static GameObject Child(Component owner, string name)
        {
            GameObject go = new GameObject(name, owner.gameObject.live) { lenient = true };
            go.transform.Attach(owner.transform);
            return go;
        }

        internal static bool CanAdd(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !typeof(Transform).IsAssignableFrom(t);
        }

        // Adds a component and fills its fields at once (placeholders, lenient objects, templates).
        internal static Component AddFilled(GameObject go, Type type)
        {
            Component c = go.AddComponent(type);
            Fill(c, !go.live);
            return c;
        }
    }
}
