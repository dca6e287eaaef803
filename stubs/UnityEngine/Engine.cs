// Stand-in for the Unity engine (Unity is not rebuilt): objects, components, the Transform hierarchy and the
// frame loop that a host drives, so that the game's scripts run as a scene runs them. Scene files are not
// written: GameObject.Find, GetChild and GetComponent make what the scene would have held.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName = "";
        public virtual string name { get => objName; set => objName = value; }

        // Unity's null: a destroyed object equals null and is false
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool na = !a, nb = !b;
            return na || nb ? na && nb : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && !this;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is GameObject g) return g.Clone(null) as T;
            Component c = original as Component;
            return c.gameObject.Clone(null).comps[c.gameObject.comps.IndexOf(c)] as T;
        }

        /// <summary>
        /// Destruction here is immediate and sends no OnDestroy. Unity instead destroys at the end
        /// of the current frame and calls OnDestroy on the behaviours.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                g.Remove();
                g.transform.parentT?.children.Remove(g.transform);
                g.transform.parentT = null;
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b && c.gameObject.activeInHierarchy) b.Call("OnDisable");
                c.gameObject.comps.Remove(c);
                c.destroyed = true;
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool root;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            comps.Add(transform);
            if (inScene) { root = true; EngineLoop.roots.Add(this); }
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null ? root : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Notify(!was);
        }

        // OnEnable or OnDisable for the behaviours of this object and its active children
        internal void Notify(bool on)
        {
            foreach (MonoBehaviour b in comps.OfType<MonoBehaviour>().ToList()) b.Call(on ? "OnEnable" : "OnDisable");
            foreach (Transform t in transform.children.ToList()) if (t.gameObject.active) t.gameObject.Notify(on);
        }

        internal void Remove()
        {
            if (activeInHierarchy) Notify(false);
            destroyed = true;
            if (root) { root = false; EngineLoop.roots.Remove(this); }
            foreach (Transform t in transform.children.ToList()) t.gameObject.Remove();
            foreach (Component c in comps) c.destroyed = true;
        }

        // what the host builds as a prefab: kept out of the scene, copied by Instantiate
        public GameObject AsPrefab()
        {
            if (activeInHierarchy) Notify(false);
            root = false;
            EngineLoop.roots.Remove(this);
            return this;
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject g = new GameObject(parent == null ? name + "(Clone)" : name, false) { tag = tag, active = active };
            g.transform.localPosition = transform.localPosition;
            g.transform.localScale = transform.localScale;
            g.transform.eulerAngles = transform.eulerAngles;
            foreach (Component c in comps.Skip(1))
            {
                Component copy = c.Copy();
                copy.gameObject = g;
                g.comps.Add(copy);
            }
            if (parent != null)
            {
                g.transform.parentT = parent;
                parent.children.Add(g.transform);
            }
            foreach (Transform t in transform.children) t.gameObject.Clone(g.transform);
            if (parent == null)
            {
                g.root = true;
                EngineLoop.roots.Add(g);
                if (g.active) g.Notify(true);
            }
            return g;
        }

        public T FindComponent<T>() where T : Component => comps.OfType<T>().FirstOrDefault();
        public IEnumerable<T> FindComponents<T>() where T : Component => comps.OfType<T>().ToList();

        T InChildren<T>() where T : Component
        {
            T t = FindComponent<T>();
            foreach (Transform c in transform.children)
                if (t == null && c.gameObject.active) t = c.gameObject.InChildren<T>();
            return t;
        }

        /// <summary>
        /// When the object has no T, this stub adds one and returns it. Unity returns null instead.
        /// </summary>
        public T GetComponent<T>() where T : Component => FindComponent<T>() ?? AddComponent<T>();
        /// <summary>
        /// When neither this object nor an active child has a T, one is added to this object. Unity
        /// returns null instead.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component => InChildren<T>() ?? AddComponent<T>();

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            comps.Add(c);
            // Awake is never sent in this stub: a new behaviour gets only OnEnable, and only while
            // its object is active. Unity calls Awake before OnEnable.
            if (c is MonoBehaviour b && activeInHierarchy) b.Call("OnEnable");
            return c;
        }

        // the active object of that name, or a new one where the scene has none
        public static GameObject Find(string name) =>
            EngineLoop.Active().Select(t => t.gameObject).FirstOrDefault(g => g.name == name) ?? new GameObject(name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localScale = Vector3.one, eulerAngles;
        public Transform parent => parentT;
        public int childCount => children.Count;

        /// <summary>
        /// World position here is the sum of local positions up the chain, ignoring parent rotation
        /// and scale. Unity applies both.
        /// </summary>
        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = parentT == null ? Vector3.one : parentT.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        // the scene's child i, made where the scene has none
        public Transform GetChild(int index)
        {
            while (children.Count <= index) new GameObject("Child" + children.Count).transform.SetParent(this, false);
            return children[index];
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            else if (gameObject.root) { gameObject.root = false; EngineLoop.roots.Remove(gameObject); }
            parentT = p;
            if (p != null) p.children.Add(this);
            else if (!gameObject.destroyed) { gameObject.root = true; EngineLoop.roots.Add(gameObject); }
            if (worldPositionStays) position = world;
            if (was != gameObject.activeInHierarchy) gameObject.Notify(!was);
        }

        public void SetAsLastSibling()
        {
            List<Transform> list = parentT?.children;
            if (list == null) return;
            list.Remove(this);
            list.Add(this);
        }

        public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);
    }

    public class RectTransform : Transform
    {
        public Rect rect;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override Component Copy()
        {
            MonoBehaviour b = (MonoBehaviour)base.Copy();
            b.started = false;
            return b;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            EngineLoop.StartRoutine(this, routine);
            return new Coroutine();
        }

        public void Invoke(string methodName, float time) => EngineLoop.invokes.Add((this, methodName, Time.time + time));

        public static void print(object message) => Debug.Log(message);

        // calls a message such as Start or Update where the script has it; an exception is logged, as Unity does
        internal void Call(string method, params object[] args)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(this, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }
    }

    public class SerializeField : Attribute { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // The frame loop that the host drives: Start, FixedUpdate, Update, Invoke and coroutines, at the real clock.
    public static class EngineLoop
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator it, float until, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();
        static DateTime next = DateTime.Now;
        static float fixedTime;

        static readonly List<Action> nextFrame = new List<Action>();

        public static IEnumerable<GameObject> Roots => roots.ToList();

        // what a plug-in answers later, as a message on the coming frame
        public static void NextFrame(Action message) => nextFrame.Add(message);

        // every active transform of the scene, depth first
        internal static IEnumerable<Transform> Active()
        {
            Stack<Transform> stack = new Stack<Transform>(roots.Where(g => g.activeSelf).Select(g => g.transform).Reverse());
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                yield return t;
                for (int i = t.children.Count - 1; i >= 0; i--)
                    if (t.children[i].gameObject.activeSelf) stack.Push(t.children[i]);
            }
        }

        static List<MonoBehaviour> Live() =>
            Active().ToList().SelectMany(t => t.gameObject.comps.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        static bool Alive(MonoBehaviour b) => b && b.gameObject.activeInHierarchy;

        // the active objects whose hit area covers the point, nearest first
        internal static List<GameObject> HitsAt(Vector2 p) =>
            Active().Select(t => (t, c: t.gameObject.FindComponent<CircleCollider2D>()))
                .Where(h => h.c != null && h.c.enabled && Dist(h.t.position, p) <= h.c.radius)
                .OrderBy(h => Dist(h.t.position, p)).Select(h => h.t.gameObject).ToList();

        static float Dist(Vector2 a, Vector2 b) => Mathf.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator it) => Step((owner, it, 0, 0));

        static void Step((MonoBehaviour owner, IEnumerator it, float until, int frame) r)
        {
            bool more;
            try { more = r.it.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (more)
                routines.Add((r.owner, r.it, r.it.Current is WaitForSeconds w ? Time.time + w.seconds : 0, Time.frameCount));
        }

        public static void Frame()
        {
            TimeSpan dt = TimeSpan.FromSeconds(1.0 / Math.Max(1, Application.targetFrameRate));
            TimeSpan wait = next - DateTime.Now;
            if (wait > TimeSpan.Zero) System.Threading.Thread.Sleep(wait);
            next = (next > DateTime.Now - dt ? next : DateTime.Now) + dt;
            Time.frameCount++;
            Time.deltaTime = (float)dt.TotalSeconds;
            Time.time += Time.deltaTime;
            List<Action> messages = nextFrame.ToList();
            nextFrame.Clear();
            messages.ForEach(m => m());

            foreach (MonoBehaviour b in Live())
                if (!b.started && Alive(b)) { b.started = true; b.Call("Start"); }
            for (; fixedTime + Time.fixedDeltaTime <= Time.time; fixedTime += Time.fixedDeltaTime)
                foreach (MonoBehaviour b in Live()) if (b.started && Alive(b)) b.Call("FixedUpdate");
            foreach (MonoBehaviour b in Live()) if (b.started && Alive(b)) b.Call("Update");
            foreach (var inv in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(inv);
                if (inv.owner) inv.owner.Call(inv.method);
            }
            foreach (var r in routines.ToList())
            {
                if (!Alive(r.owner)) routines.Remove(r);
                else if (r.frame < Time.frameCount && r.until <= Time.time) { routines.Remove(r); Step(r); }
            }
            Input.EndFrame();
            SceneManager.EndFrame();
        }

        // frames for the given seconds of game time
        public static void Run(float seconds)
        {
            for (float end = Time.time + seconds; Time.time < end;) Frame();
        }

        public static void SendPause(bool pause)
        {
            foreach (MonoBehaviour b in Live()) b.Call("OnApplicationPause", pause);
        }

        internal static void Clear()
        {
            foreach (GameObject g in roots.ToList()) Object.Destroy(g);
            invokes.Clear();
            routines.Clear();
        }
    }
}
