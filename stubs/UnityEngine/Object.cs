// Stand-in for the Unity engine: objects, components, transforms, script messages, coroutines and the serialiser.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] string _name = "";
        [NonSerialized] internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent); }
        /// <summary>
        /// Destruction is immediate here. OnDisable and OnDestroy run before this returns, and the
        /// object compares equal to null at once. Unity waits until the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        /// <summary>
        /// Empty here. Unity moves the object's root into a scene that is kept across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool asset;
        internal bool active = true;
        readonly Transform _transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            _transform = new Transform();
            _transform.go = this;
            components.Add(_transform);
            if (!asset) Engine.objects.Add(this);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); } }
        internal bool Live { get { return !asset && !destroyed && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (!asset) Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            Serial.Init(c);
            components.Add(c);
            if (!asset)
            {
                Engine.live.Add(c);
                Engine.Apply(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var l = new List<T>();
            foreach (var c in components) if (c is T t) l.Add(t);
            return l.ToArray();
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var a = GetComponentsInChildren<T>(includeInactive);
            return a.Length > 0 ? a[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(l, includeInactive);
            return l.ToArray();
        }
        void Collect<T>(List<T> l, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (var c in components) if (c is T t) l.Add(t);
            foreach (var ch in _transform.children) ch.gameObject.Collect(l, includeInactive);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            if (Live)
                foreach (var c in components.ToArray())
                    if (c is MonoBehaviour && !c.destroyed) found |= Engine.Send(c, methodName, value == null ? new object[0] : new[] { value });
            if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            foreach (var go in Engine.objects)
            {
                if (!go.activeInHierarchy) continue;
                var t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
                if (i < 0) return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (!go.asset) Engine.Apply(this);
            }
        }
        public bool isActiveAndEnabled { get { return _enabled && go.Live; } }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, on;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.Live)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this, routine = routine };
            if (Engine.Step(co)) Engine.coroutines.Add(co);
            return co;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resume;
        internal bool done;
    }

    public class Transform : Component
    {
        [NonSerialized] Transform _parent;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        Vector3 euler;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles
        {
            get { return euler; }
            set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }
        static float Wrap(float a) { a %= 360f; return a < 0 ? a + 360f : a; }

        internal Vector3 LossyScale { get { return _parent == null ? localScale : Mul(_parent.LossyScale, localScale); } }
        /// <summary>
        /// World position adds only the parent's position and its component-wise scale. Unlike
        /// Unity, no parent rotation enters. Example: a parent at (10,0,0) with scale (2,2,2) and a
        /// local position of (1,0,0) gives (12,0,0), whatever the parent's angles are.
        /// </summary>
        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + Mul(_parent.LossyScale, localPosition); }
            set { localPosition = _parent == null ? value : Div(value - _parent.position, _parent.LossyScale); }
        }
        static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public void SetParent(Transform parent) { SetParent(parent, true); }
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 pos = position, scale = LossyScale;
            Link(parent);
            if (worldPositionStays)
            {
                position = pos;
                localScale = parent == null ? scale : Div(scale, parent.LossyScale);
            }
            if (!go.asset) Engine.Refresh(go);
        }

        internal void Link(Transform parent)
        {
            if (_parent != null) _parent.children.Remove(this);
            _parent = parent;
            if (parent != null) parent.children.Add(this);
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public void SetSiblingIndex(int index)
        {
            if (_parent == null) return;
            var l = _parent.children;
            l.Remove(this);
            l.Insert(Math.Max(0, Math.Min(index, l.Count)), this);
        }

        /// <summary>
        /// The angles are added axis by axis to the local Euler angles. Unity's Rotate instead
        /// composes a turn in the object's own space, so results can differ when the object is
        /// already rotated.
        /// </summary>
        public void Rotate(Vector3 eulers) { localEulerAngles += eulers; }
        public void LookAt(Transform target) { LookAt(target.position); }
        /// <summary>
        /// The direction is measured in world space but written into local angles. Unity sets the
        /// world rotation, so the two differ under a rotated parent. Pitch is minus atan2 of the
        /// height over the horizontal distance, yaw is atan2(x, z), and roll is zero. Example: a
        /// target straight along +x gives (0, 90, 0).
        /// </summary>
        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            if (d.magnitude < 1e-5f) return;
            localEulerAngles = new Vector3(-Mathf.Atan2(d.y, Mathf.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
        }
    }

    // The scene, the script messages and the lifecycle.
    static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> live = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        static MethodInfo Method(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
            {
                foreach (var x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (x.Name == name && (m == null || x.GetParameters().Length == argc)) m = x;
            }
            return methods[(type, name, argc)] = m;
        }

        // Calls a script message; an exception is logged and the caller goes on.
        internal static bool Send(Component c, string name, params object[] args)
        {
            var m = Method(c.GetType(), name, args.Length);
            if (m == null) return false;
            var n = m.GetParameters().Length;
            var a = new object[n];
            Array.Copy(args, a, Math.Min(n, args.Length));
            try { m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, a, null); }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }

        internal static void Apply(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed) return;
            if (!mb.awoken && mb.go.Live) { mb.awoken = true; Send(mb, "Awake"); }
            bool act = mb.go.Live && !mb.destroyed;
            if (act && mb.enabled && !mb.on) { mb.on = true; Send(mb, "OnEnable"); }
            else if ((!act || !mb.enabled) && mb.on) { mb.on = false; Send(mb, "OnDisable"); }
            if (!act) StopCoroutines(mb);
        }

        internal static void Refresh(GameObject go)
        {
            foreach (var c in go.components.ToArray()) Apply(c);
            foreach (var ch in go.transform.children.ToArray()) Refresh(ch.gameObject);
        }

        static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (var co in coroutines) if (co.owner == mb) co.done = true;
            coroutines.RemoveAll(co => co.done);
        }

        internal static void Start(MonoBehaviour mb)
        {
            if (mb.started) return;
            mb.started = true;
            Send(mb, "Start");
        }

        internal static bool Step(Coroutine co)
        {
            try { if (!co.routine.MoveNext()) return false; }
            catch (Exception e) { Debug.LogException(e); return false; }
            var w = co.routine.Current as WaitForSeconds;
            // Unity's WaitForSeconds waits scaled game time; here every frame counts as
            // Time.fixedDeltaTime. With 0.02, a 0.5 s wait gives ceil(25 - 0.001) = 25 frames, and
            // 0.01 s gives ceil(0.499) = 1. The small subtraction keeps a float quotient just
            // above a whole number from adding a frame. Any other yielded value, a Coroutine or
            // IEnumerator included, resumes on the next frame, while Unity waits for a nested
            // coroutine to finish.
            co.resume = Time.frameCount + (w == null ? 1 : Math.Max(1, (int)Math.Ceiling(w.seconds / Time.fixedDeltaTime - 1e-3)));
            return true;
        }

        internal static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done || co.resume > Time.frameCount) continue;
                if (co.owner.destroyed || !co.owner.gameObject.Live || !Step(co)) co.done = true;
            }
            coroutines.RemoveAll(co => co.done);
        }

        /// <summary>
        /// Passing a Transform falls through every branch and is ignored without a message, whereas
        /// Unity refuses it and logs an error. A destroyed GameObject is unhooked from its parent
        /// first, then its whole subtree is torn down.
        /// </summary>
        internal static void Destroy(Object o)
        {
            if (o == null) return;
            if (o is GameObject g)
            {
                g.transform.parent?.children.Remove(g.transform);
                Kill(g);
            }
            else if (o is Component c && !(c is Transform))
            {
                c.go.components.Remove(c);
                Off(c);
            }
            else if (!(o is Transform)) o.destroyed = true;
        }
        static void Kill(GameObject g)
        {
            foreach (var c in g.components.ToArray()) Off(c);
            foreach (var ch in g.transform.children.ToArray()) Kill(ch.gameObject);
            g.destroyed = true;
            objects.Remove(g);
        }
        static void Off(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.on) { mb.on = false; Send(mb, "OnDisable"); }
                if (mb.awoken) Send(mb, "OnDestroy");
                StopCoroutines(mb);
            }
            c.destroyed = true;
        }

        // Instantiate: a copy of the hierarchy, serialised fields copied, inner references pointed at the copies.
        internal static Object Clone(Object original, Transform parent)
        {
            var root = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<Component>();
            var copy = Copy(root, map, pairs);
            foreach (var c in pairs) Serial.CopyFields(c, map[c], map);
            copy.name = root.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            else Refresh(copy);
            return map[original];
        }
        static GameObject Copy(GameObject src, Dictionary<Object, Object> map, List<Component> pairs)
        {
            var go = new GameObject(src.name);
            go.active = src.activeSelf;
            go.layer = src.layer;
            map[src] = go;
            foreach (var c in src.components)
            {
                var d = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (d != go.transform)
                {
                    d.go = go;
                    go.components.Add(d);
                    live.Add(d);
                }
                map[c] = d;
                pairs.Add(c);
            }
            foreach (var ch in src.transform.children)
                Copy(ch.gameObject, map, pairs).transform.Link(go.transform);
            return go;
        }
    }

    // Unity's serialiser rules: which fields a prefab sets and Instantiate copies.
    static class Serial
    {
        static readonly Dictionary<Type, List<FieldInfo>> cache = new Dictionary<Type, List<FieldInfo>>();

        /// <summary>
        /// Unlike Unity, private fields of types declared in the same assembly as Object count as
        /// serialised. Instantiate therefore also copies state such as a Behaviour's enabled flag
        /// and a Transform's position and angles.
        /// </summary>
        internal static List<FieldInfo> Fields(Type type)
        {
            if (cache.TryGetValue(type, out var l)) return l;
            l = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Serialisable(f.FieldType)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == typeof(Object).Assembly)) l.Add(f);
            return cache[type] = l;
        }

        static bool Serialisable(Type t)
        {
            if (typeof(Object).IsAssignableFrom(t)) return true;
            // Nested collections pass here, for example int[][] or List<List<int>>. Unity's
            // serialiser skips such fields.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serialisable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serialisable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string)
                || (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly);
        }

        // Serialised strings start as "", lists and arrays as empty.
        internal static void Init(object o)
        {
            foreach (var f in Fields(o.GetType()))
            {
                if (f.GetValue(o) != null) continue;
                var t = f.FieldType;
                if (t == typeof(string)) f.SetValue(o, "");
                else if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType) f.SetValue(o, Activator.CreateInstance(t));
            }
        }

        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(src.GetType())) f.SetValue(dst, Copy(f.GetValue(src), map));
        }

        static object Copy(object v, Dictionary<Object, Object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array a)
            {
                var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map), i);
                return r;
            }
            if (v is IList l)
            {
                var r = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) r.Add(Copy(e, map));
                return r;
            }
            var n = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, n, map);
            return n;
        }
    }

    // Component and Java class types found by name over the loaded assemblies.
    static class Types
    {
        static Dictionary<string, Type> components;

        static IEnumerable<Assembly> Assemblies()
        {
            var seen = new Dictionary<string, Assembly>();
            void Add(Assembly a)
            {
                var n = a.GetName().Name;
                if (seen.ContainsKey(n)) return;
                seen[n] = a;
                if (n.StartsWith("System") || n.StartsWith("Microsoft") || n == "netstandard" || n == "mscorlib") return;
                foreach (var r in a.GetReferencedAssemblies())
                {
                    try { Add(Assembly.Load(r)); } catch (Exception) { }
                }
            }
            var entry = Assembly.GetEntryAssembly();
            if (entry != null) Add(entry);
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies()) Add(a);
            return seen.Values;
        }

        internal static Type Component(string name)
        {
            for (int pass = 0; pass < 2; pass++)
            {
                if (components == null || pass == 1)
                {
                    components = new Dictionary<string, Type>();
                    foreach (var a in Assemblies())
                    {
                        if (a.IsDynamic) continue;
                        Type[] ts;
                        try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types; }
                        foreach (var t in ts)
                            if (t != null && typeof(UnityEngine.Component).IsAssignableFrom(t)) components.TryAdd(t.Name, t);
                    }
                }
                if (components.TryGetValue(name, out var found)) return found;
            }
            return null;
        }

        internal static Type Full(string fullName)
        {
            foreach (var a in Assemblies())
            {
                var t = a.IsDynamic ? null : a.GetType(fullName);
                if (t != null) return t;
            }
            return null;
        }
    }
}
