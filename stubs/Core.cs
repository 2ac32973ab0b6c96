// Stand-in for the Unity engine (not Unity's code): objects, components, the player loop, Invoke and
// coroutines, written from what the game's scripts call. No rendering, audio or animation playback.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The player loop that Unity runs: scenes and prefabs the host registers, frames.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<BoxCollider> Boxes = new List<BoxCollider>();
        internal static readonly List<Rigidbody> Bodies = new List<Rigidbody>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int Building;
        internal static int FrameCount;
        static long order;
        static string pendingScene;
        public static string SceneName;
        /// <summary>Exceptions the scripts threw in callbacks, as Unity's console shows them.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RegisterPrefab(string path, Func<GameObject> build) { Prefabs[path] = build; }
        internal static void RequestScene(string name) { pendingScene = name; }

        public static void LoadScene(string name)
        {
            foreach (var go in Objects.ToArray()) go.Drop();
            Objects.Clear(); Behaviours.Clear(); Boxes.Clear(); Bodies.Clear(); invokes.Clear(); coroutines.Clear(); iTween.Tweens.Clear();
            Physics.Forget();
            pendingScene = null;
            // Each scene loads with its own lighting: the builder sets it, or it stays at none.
            RenderSettings.skybox = null;
            RenderSettings.ambientLight = RenderSettings.fogColor = default(Color);
            SceneName = name;
            Build(scenes[name]);
        }

        /// <summary>Runs the builder with no callbacks, then wakes every active object it made.</summary>
        internal static void Build(Action builder)
        {
            int first = Objects.Count;
            Building++;
            try { builder(); } finally { Building--; }
            if (Building == 0)
                foreach (var go in Objects.Skip(first).ToArray()) go.Refresh();
        }

        public static void Run(float seconds)
        {
            // Each frame is a fixed 0.02 seconds, so one second is 50 frames. Here FixedUpdate and
            // Update both run exactly once per frame. Unity instead varies the frame length and
            // may run FixedUpdate zero or several times in a frame.
            for (int i = 0, n = (int)Math.Round(seconds * 50); i < n; i++) Frame();
        }

        public static void Frame()
        {
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            RunStarts();
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics.Step();
            }
            RunStarts();
            Each("Update");
            iTween.Tick();
            RunInvokes();
            RunCoroutines();
            Each("LateUpdate");
            Input.EndFrame();
            FrameCount++;
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        static void RunStarts()
        {
            foreach (var mb in Behaviours.ToArray())
                if (mb.live && !mb.started)
                {
                    mb.started = true;
                    mb.Call("Start");
                }
        }

        static void Each(string message)
        {
            foreach (var mb in Behaviours.ToArray())
                if (mb.live && mb.started) mb.Call(message);
        }

        public static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Errors.Add(e);
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        class Invocation { public MonoBehaviour Target; public string Method; public float Due; public float Rate; public long Order; }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float rate)
        {
            invokes.Add(new Invocation { Target = target, Method = method, Due = Time.time + delay, Rate = rate, Order = order++ });
        }

        internal static void CancelInvokes(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.Target == (object)target && (method == null || i.Method == method));
        }

        static void RunInvokes()
        {
            while (true)
            {
                Invocation next = null;
                foreach (var i in invokes)
                    if (i.Due <= Time.time + 0.005f && (next == null || i.Due < next.Due || (i.Due == next.Due && i.Order < next.Order))) next = i;
                if (next == null) return;
                if (next.Rate > 0) { next.Due += next.Rate; next.Order = order++; }
                else invokes.Remove(next);
                if (!next.Target.Call(next.Method))
                    Debug.LogError("Trying to Invoke method: " + next.Target.GetType().Name + "." + next.Method + " couldn't be called.");
            }
        }

        internal static Coroutine AddCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { Owner = owner, Routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            coroutines.RemoveAll(c => c.Owner == (object)owner);
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.Routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { coroutines.Remove(c); return; }
            c.Wait = c.Routine.Current as WaitForSeconds;
            c.Since = Time.time;
            c.Frame = FrameCount;
        }

        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToArray())
            {
                if (!coroutines.Contains(c)) continue;
                if (c.Wait != null ? Time.time - c.Since >= c.Wait.Seconds - 0.005f : FrameCount > c.Frame) Step(c);
            }
        }

        public static Component FindInstance(Type type, bool includeInactive)
        {
            foreach (var go in Objects)
                foreach (var c in go.components)
                    if (type.IsInstanceOfType(c) && (includeInactive || go.activeInHierarchy)) return c;
            return null;
        }
    }

    public class Object
    {
        internal bool destroyed;
        string _name;
        public virtual string name { get { return _name; } set { _name = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ob ? this == ob : base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static Object Instantiate(Object original) { return Instantiate(original, Vector3.zero, Quaternion.identity, false); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, position, rotation, true); }

        static Object Instantiate(Object original, Vector3 position, Quaternion rotation, bool place)
        {
            // Only a Prefab built by Resources.Load can be copied here; any other original throws
            // ArgumentException. Unity's Instantiate also clones GameObjects and components that
            // are already in the scene.
            var prefab = original as Prefab;
            if (prefab == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject made = null;
            Engine.Building++;
            try { made = prefab.Build(); } finally { Engine.Building--; }
            made.name = made.name + "(Clone)";
            if (place) { made.transform.position = position; made.transform.rotation = rotation; }
            if (Engine.Building == 0) made.Refresh();
            return made;
        }

        public static void Destroy(Object obj)
        {
            if (!obj) return;
            // The component is removed and dropped at once. Unity delays destruction until after
            // the current Update loop and also accepts a GameObject, which fails this cast.
            var c = (Component)obj;
            c.gameObject.components.Remove(c);
            c.Dropped();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.FindInstance(typeof(T), false) as T;
        }
    }

    /// <summary>What Resources.Load gives: a builder that Instantiate runs for a fresh copy.</summary>
    internal class Prefab : Object
    {
        public Func<GameObject> Build;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool _active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.Objects.Add(this);
        }

        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_active == value) return;
            _active = value;
            Refresh();
        }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            if (c is MonoBehaviour mb && Engine.Building == 0) mb.Refresh();
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Engine.Behaviours.Add(mb);
            if (c is BoxCollider box) Engine.Boxes.Add(box);
            if (c is Rigidbody body) Engine.Bodies.Add(body);
        }

        public T GetComponent<T>() where T : class
        {
            foreach (var c in components) if (c is T t) return t;
            return null;
        }

        public T GetComponentInChildren<T>() where T : class
        {
            var own = GetComponent<T>();
            if (own != null) return own;
            // Inactive children and disabled components are searched too. Unity's
            // GetComponentInChildren with no argument returns only components found on active
            // GameObjects.
            foreach (var child in transform.children)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>Delivers Awake/OnEnable or OnDisable to the subtree as its activity changed.</summary>
        internal void Refresh()
        {
            if (Engine.Building > 0 || destroyed) return;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb) mb.Refresh();
            foreach (var child in transform.children.ToArray()) child.gameObject.Refresh();
        }

        internal void Drop()
        {
            if (destroyed) return;
            destroyed = true;
            foreach (var c in components.ToArray()) c.Dropped();
            foreach (var child in transform.children.ToArray()) child.gameObject.Drop();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public bool CompareTag(string t) { return gameObject.tag == t; }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
        internal virtual void Dropped()
        {
            destroyed = true;
            if (this is BoxCollider box) Engine.Boxes.Remove(box);
            if (this is Rigidbody body) Engine.Bodies.Remove(body);
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; if (this is MonoBehaviour mb) mb.Refresh(); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;
        readonly Dictionary<string, Action> calls = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, Type arg)
        {
            if (methods.TryGetValue((type, name + arg), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (arg == null ? 0 : 1)
                        && (arg == null || x.GetParameters()[0].ParameterType.IsAssignableFrom(arg)));
            return methods[(type, name + arg)] = m;
        }

        /// <summary>Calls a parameterless method by name; false when there is none.</summary>
        internal bool Call(string name)
        {
            if (!calls.TryGetValue(name, out var call))
            {
                var m = Find(GetType(), name, null);
                if (m != null) call = (Action)Delegate.CreateDelegate(typeof(Action), this, m);
                calls[name] = call;
            }
            if (call == null) return false;
            try { call(); } catch (Exception e) { Engine.Report(e); }
            return true;
        }

        internal void Send(string name, object arg)
        {
            var m = Find(GetType(), name, arg.GetType());
            if (m == null) return;
            try { m.Invoke(this, new[] { arg }); } catch (Exception e) { Engine.Report(e); }
        }

        internal void Refresh()
        {
            if (Engine.Building > 0 || destroyed) return;
            // Awake waits until the component is both enabled and active in the hierarchy. Unity
            // calls Awake on a disabled component as soon as its GameObject is active, and delays
            // only OnEnable and Start.
            bool should = enabled && gameObject.activeInHierarchy;
            if (should && !live)
            {
                if (!awoken)
                {
                    awoken = true;
                    Call("Awake");
                    if (destroyed || !enabled || !gameObject.activeInHierarchy || live) return;
                }
                live = true;
                Call("OnEnable");
            }
            else if (!should && live)
            {
                live = false;
                // Coroutines stop whenever the component stops being live, including when only its
                // enabled flag is turned off. Unity stops them when the GameObject is deactivated,
                // but not when the component is merely disabled.
                Engine.StopCoroutines(this);
                Call("OnDisable");
            }
        }

        internal override void Dropped()
        {
            destroyed = true;
            live = false;
            Engine.CancelInvokes(this, null);
            Engine.StopCoroutines(this);
            Engine.Behaviours.Remove(this);
        }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, 0); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { Engine.CancelInvokes(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.AddCoroutine(this, routine);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal WaitForSeconds Wait;
        internal float Since;
        internal int Frame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform p)
        {
            if (p == _parent) return;
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (_parent != null) _parent.children.Remove(this);
            _parent = p;
            if (p != null) p.children.Add(this);
            position = pos;
            rotation = rot;
            gameObject.Refresh();
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, p);
            return _parent == null ? inParent : _parent.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = _parent == null ? p : _parent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
    }
}
