// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform, with Unity's lifecycle and coroutines. Engine (at the
// end) is the host's side: it loads the scene and runs the frame loop on simulated time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static void Destroy(Object obj)
        {
            // Destruction happens at once, whereas Unity waits until the end of the frame. A
            // component is only marked destroyed here: it stays in its object's list, so
            // GetComponent and FindObjectOfType still find it, and it gets no OnDisable or
            // OnDestroy, which Unity calls before removing it.
            if (obj is GameObject go) go.DestroyTree();
            else if (obj != null) obj.destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a is null || a.destroyed ? null : a, b is null || b.destroyed ? null : b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o && this == o; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            var tree = Tree().ToList();
            var was = tree.Select(g => g.activeInHierarchy).ToList();
            active = value;
            if (!Engine.loaded) return;
            for (int i = 0; i < tree.Count; i++)
            {
                if (was[i] == tree[i].activeInHierarchy) continue;
                foreach (var b in tree[i].Behaviours())
                {
                    if (value) b.Activate(); else b.Deactivate();
                }
            }
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only the first required type is added, whereas Unity also adds the types in
                // m_Type1 and m_Type2.
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            }
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (Engine.loaded && activeInHierarchy && c is MonoBehaviour m) m.Activate();
            return c;
        }

        public static GameObject Find(string name)
        {
            // Only the name is matched, so a path with slashes finds nothing, whereas Unity's Find
            // also accepts a path through the hierarchy.
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (var child in transform.children.ToList())
                foreach (var g in child.gameObject.Tree()) yield return g;
        }

        internal List<MonoBehaviour> Behaviours() { return components.OfType<MonoBehaviour>().ToList(); }

        internal void DestroyTree()
        {
            foreach (var g in Tree().ToList())
            {
                if (g.activeInHierarchy && Engine.loaded) g.Behaviours().ForEach(b => b.Deactivate());
                g.Behaviours().Where(b => b.awoken).ToList().ForEach(b => b.Call("OnDestroy"));
                g.components.ForEach(c => c.destroyed = true);
                g.destroyed = true;
                Engine.objects.Remove(g);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject?.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// The local position, scale and angles stay as they were, whereas Unity's SetParent(p)
        /// keeps the world position and changes the local values instead.
        /// </summary>
        public void SetParent(Transform p) { parent = p; }
    }

    // Every object of this stand-in's scenes is a UI object, so each transform is a RectTransform.
    public class RectTransform : Transform
    {
        public Vector2 offsetMin;
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                OnEnabledChanged();
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && !destroyed && gameObject.activeInHierarchy; } }
        internal virtual void OnEnabledChanged() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        // Awake once, then OnEnable: what Unity does when the object becomes active.
        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (enabled && gameObject.activeInHierarchy) Call("OnEnable");
        }

        // Deactivating the object runs OnDisable and stops this behaviour's coroutines.
        internal void Deactivate()
        {
            if (awoken && enabled) Call("OnDisable");
            StopAllCoroutines();
        }

        internal override void OnEnabledChanged()
        {
            if (!Engine.loaded || !awoken || !gameObject.activeInHierarchy) return;
            Call(enabled ? "OnEnable" : "OnDisable");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Method(methodName).Invoke(this, null));
        }

        public void StopAllCoroutines()
        {
            coroutines.ForEach(c => c.done = true);
            coroutines.Clear();
        }

        internal void Call(string method)
        {
            var m = Method(method);
            if (m == null) return;
            try
            {
                // A Start or other message declared as IEnumerator only builds an iterator here,
                // which is dropped, whereas Unity runs it as a coroutine.
                m.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        private MethodInfo Method(string methodName)
        {
            for (var t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Yielded, it is run as a nested routine: the caller goes on once keepWaiting turns false.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
        internal object waitFor;
        internal float resumeAt;
        internal int frame;
        internal bool done;

        internal Coroutine(IEnumerator routine) { routines.Push(routine); }

        // Runs until the routine yields something to wait for, or ends.
        internal void Step()
        {
            while (!done)
            {
                var top = routines.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!moved)
                {
                    routines.Pop();
                    done = routines.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    routines.Push(nested);
                    continue;
                }
                waitFor = top.Current;
                frame = Time.frameCount;
                if (waitFor is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
        }

        internal bool Ready(bool endOfFrame)
        {
            if (endOfFrame || waitFor is WaitForEndOfFrame) return endOfFrame && waitFor is WaitForEndOfFrame;
            if (waitFor is WaitForSeconds) return Time.time >= resumeAt;
            if (waitFor is Coroutine c) return c.done;
            return frame < Time.frameCount;
        }
    }

    // The host's side of the engine: the scene's objects, loading them, and the frame loop.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static bool loaded { get; private set; }
        private static readonly List<Action> nextFrame = new List<Action>();

        // Runs the action in the next frame, after Update: for services that answer later.
        public static void NextFrame(Action action) { nextFrame.Add(action); }

        // Loads the scene built so far: every active object's behaviours get Awake and OnEnable.
        public static void Load()
        {
            loaded = true;
            foreach (var g in objects.ToList())
            {
                if (!g.activeInHierarchy) continue;
                foreach (var b in g.Behaviours())
                {
                    if (!b.awoken) b.Activate();
                }
            }
        }

        // Start before the first Update, Update, coroutines, OnGUI, then end-of-frame waits.
        public static void Frame(float seconds)
        {
            // There is no cap by maximumDeltaTime, unlike Unity, so Frame(1) advances Time.time by
            // a full second at a timeScale of 1.
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            foreach (var b in Live())
            {
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    b.Call("Start");
                }
            }
            foreach (var b in Live())
            {
                if (b.started && b.isActiveAndEnabled) b.Call("Update");
            }
            var answers = nextFrame.ToList();
            nextFrame.Clear();
            answers.ForEach(a => a());
            Resume(false);
            GUI.texts.Clear();
            // OnGUI runs once a frame here, whereas Unity calls it once per GUI event, at least
            // for layout and for repaint.
            foreach (var b in Live()) b.Call("OnGUI");
            Resume(true);
            Input.EndFrame();
        }

        // Runs frames of 1/60 s until the given simulated time has passed.
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += 1 / 60f) Frame(1 / 60f);
        }

        // Ends the scene: every object is destroyed and the clock starts over.
        public static void Reset()
        {
            foreach (var g in objects.ToList()) g.DestroyTree();
            loaded = false;
            Time.time = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
        }

        private static List<MonoBehaviour> Live()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.Behaviours()).Where(b => b.enabled).ToList();
        }

        private static void Resume(bool endOfFrame)
        {
            foreach (var b in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.Behaviours()))
            {
                foreach (var c in b.coroutines.ToList())
                {
                    if (!c.done && c.Ready(endOfFrame)) c.Step();
                }
                b.coroutines.RemoveAll(c => c.done);
            }
        }
    }
}
