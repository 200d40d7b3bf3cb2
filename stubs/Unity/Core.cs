// Stand-in for the Unity engine's core (UnityEngine): not Unity, a plain runtime that lets the game's
// scripts run. Objects, components and the behaviour lifecycle, coroutines and Invoke, time, scenes,
// Resources, input, persistent data and logging. Frames are stepped by the host (Host), 0.02 s each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";
        internal static readonly List<GameObject> live = new List<GameObject>();

        public virtual string name { get => objectName; set => objectName = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        /// <summary>
        /// This gives the short type name, as in "Level (GameObject)", where Unity gives the full
        /// one, "Level (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, null, (position, rotation));
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Clone(original, parent, (position, rotation));

        public static void Destroy(Object obj, float t = 0) { if (obj) Lifecycle.destroyQueue.Add((obj, Time.time + t)); }
        public static void DestroyImmediate(Object obj) => Lifecycle.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            // Here any object, root or not, keeps its whole root alive across loads. Unity only
            // warns and keeps nothing when the target is not a root object.
            go.transform.root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            live.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().Where(c => c).ToArray();

        static T Clone<T>(T original, Transform parent, (Vector3, Quaternion)? pose) where T : Object
        {
            if (original is Mesh mesh) return (T)(Object)mesh.Copy();
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Lifecycle.defer++;
            var copy = Copier.CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) Copier.CopyFields(c, (Component)pair.Value, map);
            copy.transform.SetParent(parent, false);
            if (pose.HasValue) { copy.transform.position = pose.Value.Item1; copy.transform.rotation = pose.Value.Item2; }
            Lifecycle.defer--;
            Lifecycle.Flush();
            return (T)map[original];
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset, kept;
        bool active = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            isAsset = Host.assetDepth > 0;
            if (!isAsset) live.Add(this);
            Attach(new Transform());
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here. Unity throws when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool Alive => !destroyed && !isAsset;

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool before = activeInHierarchy;
            active = value;
            if (Alive && before != activeInHierarchy) Lifecycle.Propagate(this, !before);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            if (typeof(Transform).IsAssignableFrom(type)) return ReplaceTransform(type);
            var c = (Component)Activator.CreateInstance(type, true);
            Copier.InitSerialized(c);
            return Attach(c);
        }

        internal Component Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (Alive && (Lifecycle.defer > 0 || activeInHierarchy)) Lifecycle.Wake(c);
            return c;
        }

        Transform ReplaceTransform(Type type)
        {
            var old = transform;
            if (old.GetType() == type) return old;
            var t = (Transform)Activator.CreateInstance(type, true);
            t.go = this;
            t.localPosition = old.localPosition; t.localRotation = old.localRotation; t.localScale = old.localScale;
            t.parentT = old.parentT; t.children.AddRange(old.children);
            foreach (var ch in t.children) ch.parentT = t;
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = t;
            components[0] = t;
            return t;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            void Walk(GameObject g)
            {
                if (!includeInactive && !g.activeInHierarchy) return;
                list.AddRange(g.components.Where(c => !c.destroyed).OfType<T>());
                foreach (var ch in g.transform.children.ToList()) Walk(ch.gameObject);
            }
            Walk(this);
            return list.ToArray();
        }
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T[] GetComponentsInParent<T>()
        {
            var list = new List<T>();
            for (var t = transform; t != null; t = t.parent) list.AddRange(t.gameObject.GetComponents<T>());
            return list.ToArray();
        }
        public T GetComponentInParent<T>() => GetComponentsInParent<T>().FirstOrDefault();

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        /// <summary>
        /// There is no activeInHierarchy check, so the message reaches components of an inactive
        /// object too. Unity sends no messages to inactive objects.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (var c in components.ToList())
            {
                var m = Lifecycle.Find(c.GetType(), methodName, value == null ? 0 : 1) ?? Lifecycle.Find(c.GetType(), methodName, 0);
                if (m == null || c.destroyed) continue;
                received = true;
                Lifecycle.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started, enabledCalled;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T[] GetComponentsInParent<T>() => go.GetComponentsInParent<T>();
        public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (!go.Alive || !go.activeInHierarchy || destroyed) return;
                if (value) Lifecycle.Wake(this); else Lifecycle.Sleep(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            Lifecycle.coroutines.Add(co);
            co.Advance();
            return co;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() { foreach (var co in Lifecycle.coroutines) if (co.owner == this) co.done = true; }
        public void Invoke(string methodName, float time) => Lifecycle.invokes.Add((this, methodName, Time.time + time));
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => parentT; set => SetParent(value); }
        public Transform root => parentT == null ? this : parentT.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
            set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

        public Vector3 TransformPoint(Vector3 p)
        {
            var q = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentT == null ? q : parentT.TransformPoint(q);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var q = Quaternion.Inverse(localRotation) * ((parentT == null ? p : parentT.InverseTransformPoint(p)) - localPosition);
            float Div(float a, float s) => s == 0 ? 0 : a / s;
            return new Vector3(Div(q.x, localScale.x), Div(q.y, localScale.y), Div(q.z, localScale.z));
        }

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            bool before = gameObject.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                var ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
            }
            if (gameObject.Alive && before != gameObject.activeInHierarchy) Lifecycle.Propagate(gameObject, !before);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;

        internal bool Ready()
        {
            if (done) return false;
            switch (wait)
            {
                case null: return frame != Time.frameCount;
                case WaitForSeconds _: return Time.time >= until;
                case WaitForSecondsRealtime _: return Time.unscaledTime >= until;
                case WaitUntil w: return w.predicate();
                case Coroutine c: return c.done;
                // An AsyncOperation, or any other yielded object, lets the coroutine resume on the
                // next pass without waiting. Unity holds a coroutine that yields an AsyncOperation
                // until the operation is done.
                default: return true;
            }
        }

        internal void Advance()
        {
            while (!done && stack.Count > 0)
            {
                var top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogError(e); done = true; return; }
                if (!moved) { stack.Pop(); continue; }
                wait = top.Current;
                frame = Time.frameCount;
                if (wait is WaitForSeconds s) until = Time.time + s.seconds;
                if (wait is WaitForSecondsRealtime r) until = Time.unscaledTime + r.seconds;
                if (wait is IEnumerator nested) { stack.Push(nested); continue; }
                return;
            }
            done = true;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }
    public class CustomYieldInstruction { }
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction { internal float seconds; public WaitForSecondsRealtime(float time) => seconds = time; }
    public sealed class WaitUntil : CustomYieldInstruction { internal Func<bool> predicate; public WaitUntil(Func<bool> predicate) => this.predicate = predicate; }

    // The behaviour lifecycle: messages found by name (private too, most derived first) and sent in Unity's order.
    static class Lifecycle
    {
        internal static int defer;
        internal static readonly List<Component> pending = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out var found)) return found;
            for (var t = type; found == null && t != null && t != typeof(Component); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = found;
        }

        internal static void Call(Component c, MethodInfo m, object[] args = null)
        {
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static void Send(Component c, string name)
        {
            var m = Find(c.GetType(), name, 0);
            if (m != null) Call(c, m);
        }

        internal static void Wake(Component c)
        {
            if (defer > 0) { pending.Add(c); return; }
            if (c.destroyed || !c.go.Alive || !c.go.activeInHierarchy) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
                if (c.destroyed || !c.go.activeInHierarchy) return;
            }
            if (c is Behaviour b && !b.enabled || c.enabledCalled) return;
            c.enabledCalled = true;
            Send(c, "OnEnable");
        }

        internal static void Sleep(Component c)
        {
            if (!c.enabledCalled) return;
            c.enabledCalled = false;
            Send(c, "OnDisable");
        }

        internal static void Flush()
        {
            if (defer > 0) return;
            var list = pending.ToList();
            pending.Clear();
            foreach (var c in list) Wake(c);
        }

        internal static void Propagate(GameObject go, bool activate)
        {
            foreach (var c in go.components.ToList())
            {
                if (activate) Wake(c);
                else { Sleep(c); if (c is MonoBehaviour mb) mb.StopAllCoroutines(); }
            }
            foreach (var ch in go.transform.children.ToList())
                if (ch.gameObject.activeSelf) Propagate(ch.gameObject, activate);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (!(obj is GameObject) && !(obj is Component)) { obj.destroyed = true; return; }
            if (obj is Component comp && !(comp is Transform))
            {
                Sleep(comp);
                End(comp);
                comp.go.components.Remove(comp);
                return;
            }
            // A Transform passed to Destroy falls through to here and destroys its whole object.
            // Unity refuses to destroy a Transform component and logs an error instead.
            var go = obj as GameObject ?? ((Component)obj).gameObject;
            if (go.activeInHierarchy && go.Alive) Propagate(go, false);
            void Kill(GameObject g)
            {
                foreach (var ch in g.transform.children.ToList()) Kill(ch.gameObject);
                foreach (var c in g.components.ToList()) End(c);
                g.destroyed = true;
                Object.live.Remove(g);
            }
            Kill(go);
            go.transform.parentT?.children.Remove(go.transform);
            go.transform.parentT = null;
        }

        static void End(Component c)
        {
            if (c.awoken) Send(c, "OnDestroy");
            if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            c.destroyed = true;
        }

        // Awoken, alive, enabled and on an active object: it gets Start, FixedUpdate and Update.
        static bool Runs(Component c) => c.awoken && !c.destroyed && c.go.activeInHierarchy && !(c is Behaviour b && !b.enabled);

        static IEnumerable<Component> Running() =>
            Object.live.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList());

        static void SendAll(string name)
        {
            foreach (var c in Running())
                if (Runs(c) && c.started)
                    Send(c, name);
        }

        internal static void Frame()
        {
            foreach (var c in Running())
                if (!c.started && Runs(c))
                {
                    c.started = true;
                    Send(c, "Start");
                }
            Time.fixedAccumulator += Time.deltaTime;
            float dt = Time.deltaTime;
            while (Time.fixedAccumulator >= Time.fixedDeltaTime - 1e-5f)
            {
                Time.fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                SendAll("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
            }
            Time.deltaTime = dt;
            SendAll("Update");
            foreach (var co in coroutines.ToList())
                if (co.owner.destroyed) co.done = true;
                else if (co.Ready()) co.Advance();
            coroutines.RemoveAll(co => co.done);
            foreach (var inv in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(inv);
                if (!inv.owner) continue;
                var m = Find(inv.owner.GetType(), inv.method, 0);
                if (m != null) Call(inv.owner, m);
            }
            foreach (var d in destroyQueue.Where(d => d.at <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
        }
    }

    // Copies a hierarchy for Instantiate: serialized fields are copied, references into the copy are remapped.
    static class Copier
    {
        internal static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            if (!source.activeSelf) go.SetActive(false);
            if (source.transform is RectTransform rect) go.AddComponent<RectTransform>().sizeDelta = rect.sizeDelta;
            var t = go.transform;
            t.localPosition = source.transform.localPosition; t.localRotation = source.transform.localRotation; t.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = t;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b && !b.enabled) ((Behaviour)copy).enabled = false;
                map[c] = go.Attach(copy);
            }
            foreach (var ch in source.transform.children) CopyTree(ch.gameObject, map).transform.SetParent(t, false);
            return go;
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            bool own = type.Assembly == typeof(Object).Assembly;
            for (var t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType) &&
                        (own || (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.Name.Contains("k__BackingField")))
                        yield return f;
        }

        internal static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null: return null;
                case string _: case Delegate _: case AnimationCurve _: return value;
                case Object o:
                    if (map.TryGetValue(o, out var mapped)) return mapped;
                    // Each clone gets its own new Material here. In Unity a clone's fields keep
                    // referring to the same material asset as the original.
                    if (o is Material m) return map[m] = new Material(m);
                    return o;
            }
            var type = value.GetType();
            if (type.IsValueType) return value;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            // Dictionaries and hash sets get a shallow copy of their entries. Unity does not
            // serialize these types, so its clone keeps only what the constructor set.
            if (value is IDictionary || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(HashSet<>))
                return Activator.CreateInstance(type, value);
            // A field of a type without [Serializable] is set to null here. In Unity such a field
            // is not copied, and the clone keeps its constructor value.
            if (!type.IsSerializable) return null;
            var obj = Activator.CreateInstance(type, true);
            CopyFields(value, obj, map);
            return obj;
        }

        // Unity gives serialized fields of a new component empty values rather than null.
        internal static void InitSerialized(Component c)
        {
            if (c.GetType().Assembly == typeof(Object).Assembly) return;
            foreach (var f in Fields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                var t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (typeof(Object).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) continue;
                else if (typeof(IList).IsAssignableFrom(t) || t.IsSerializable || t == typeof(AnimationCurve)) f.SetValue(c, Activator.CreateInstance(t, true));
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
        internal static float fixedAccumulator;
    }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only Single exists, and both LoadSceneAsync overloads ignore mode. Unity also has Additive,
    /// which loads a scene beside the ones already open.
    /// </summary>
    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        public static event Action<Scene> sceneUnloaded;
        internal static Scene active = new Scene { name = "", buildIndex = -1 };
        internal static readonly List<(AsyncOperation op, int index)> loads = new List<(AsyncOperation, int)>();

        public static int sceneCountInBuildSettings => Host.scenes.Count;
        public static Scene GetActiveScene() => active;

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            int index = Host.scenes.FindIndex(s => s.name == sceneName);
            if (index < 0) { Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings"); return null; }
            return LoadSceneAsync(index);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Host.scenes.Count) { Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded"); return null; }
            var op = new AsyncOperation();
            loads.Add((op, sceneBuildIndex));
            return op;
        }

        // Loads move on one at a time, reaching 0.9 over two frames, then wait for allowSceneActivation.
        internal static void Advance()
        {
            if (loads.Count == 0) return;
            var (op, index) = loads[0];
            if (op.progress < 0.9f) { op.progress = Math.Min(0.9f, op.progress + 0.45f); return; }
            if (!op.allowSceneActivation) return;
            loads.RemoveAt(0);
            Load(index);
            op.progress = 1;
            op.isDone = true;
        }

        internal static void Load(int index)
        {
            var old = active;
            foreach (var go in Object.live.Where(g => g.transform.parent == null && !g.kept).ToList()) Lifecycle.DestroyNow(go);
            sceneUnloaded?.Invoke(old);
            active = new Scene { name = Host.scenes[index].name, buildIndex = index };
            Lifecycle.defer++;
            Host.scenes[index].build();
            Lifecycle.defer--;
            Lifecycle.Flush();
        }

        internal static void Reset() { sceneUnloaded = null; loads.Clear(); active = new Scene { name = "", buildIndex = -1 }; }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (!cache.TryGetValue(path, out var asset))
            {
                if (!Host.assets.TryGetValue(path, out var build)) return null;
                cache[path] = asset = Host.Asset(build);
            }
            if (asset is T found) return found;
            return asset is GameObject go ? go.GetComponent<T>() : null;
        }
    }

    public static class Input
    {
        internal static bool held, wasHeld;
        public static Vector3 mousePosition => Host.mousePosition;
        /// <summary>
        /// Only button 0 is tracked here, so buttons 1 and 2 always give false, unlike Unity. Down
        /// and up each last the one frame in which Host.mouseHeld changed.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;
        public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);
    }

    public static class Application
    {
        /// <summary>
        /// Unity builds this folder from the company and product names. Here it is GAME_DATA_PATH
        /// when that is set, else a HoleGame folder under local application data, and the folder is
        /// created on every read.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HoleGame");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        /// <summary>
        /// Unlike Unity, this only logs and raises Host.quit. Frames keep running for as long as
        /// the host goes on stepping them.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); Host.quit = true; }
    }

    // Kept in a JSON file in the persistent data folder, written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, int> Ints => ints ??= File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath)) : new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => Ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) { Ints[key] = value; Save(); }
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Ints));
        internal static void Reset() => ints = null;
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// This uses System.Text.Json with fields included, so public fields and public properties
        /// are written but private [SerializeField] fields are not. Unity's JsonUtility writes
        /// serialized fields, including private [SerializeField] ones, and never properties.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Debug
    {
        public static void Log(object message) => Write(message?.ToString() ?? "Null");
        public static void LogError(object message) => Write("Error: " + message);
        static void Write(string line) { Host.log.Add(line); if (Host.echo) Console.WriteLine(line); }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
    }

    // The host's part, not Unity's API: the build list, the assets Resources.Load finds, input and stepping frames.
    public static class Host
    {
        public const float FrameTime = 0.02f;
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static readonly Dictionary<string, Func<Object>> assets = new Dictionary<string, Func<Object>>();
        public static readonly List<string> log = new List<string>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static bool mouseHeld, quit, echo = true;
        internal static int assetDepth;

        // Builds an asset (a prefab): its objects get no lifecycle and are not found in the world.
        public static T Asset<T>(Func<T> build) where T : Object
        {
            assetDepth++;
            try { return build(); } finally { assetDepth--; }
        }

        public static void Start(int sceneIndex = 0) => SceneManagement.SceneManager.Load(sceneIndex);

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Time.frameCount++;
                Time.unscaledDeltaTime = FrameTime;
                Time.unscaledTime += FrameTime;
                Time.deltaTime = FrameTime * Time.timeScale;
                Time.time += Time.deltaTime;
                Input.held = mouseHeld;
                SceneManagement.SceneManager.Advance();
                Lifecycle.Frame();
                Input.wasHeld = mouseHeld;
                keys.Clear();
            }
        }

        public static void Run(float seconds) => Step((int)Math.Round(seconds / FrameTime));

        // A fresh world: every object destroyed (kept ones too), queues, scenes, time, input, caches and log cleared.
        public static void Reset()
        {
            for (int pass = 0; pass < 5 && Object.live.Count > 0; pass++)
                foreach (var go in Object.live.Where(g => g.transform.parent == null).ToList()) Lifecycle.DestroyNow(go);
            Object.live.Clear();
            Lifecycle.pending.Clear(); Lifecycle.coroutines.Clear(); Lifecycle.invokes.Clear(); Lifecycle.destroyQueue.Clear();
            Lifecycle.defer = 0;
            SceneManagement.SceneManager.Reset();
            Resources.cache.Clear();
            PlayerPrefs.Reset();
            Physics.Reset();
            Random.InitState(0);
            Time.time = Time.unscaledTime = Time.deltaTime = Time.fixedAccumulator = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Input.held = Input.wasHeld = mouseHeld = quit = false;
            mousePosition = Vector3.zero;
            keys.Clear();
            log.Clear();
        }
    }
}

namespace Unity.Collections
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class ReadOnlyAttribute : Attribute { }
}
