// Stand-in for the Unity engine (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour):
// a plain object model that lets the game's scripts run headless, driven by Player's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        static int s_nextId = 1;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] int _id = s_nextId++;
        [NonSerialized] string _name = "";

        public virtual string name { get { return _name; } set { _name = value; } }
        public int GetInstanceID() { return _id; }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return _id; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj, float t = 0f) { if (obj) Player.ScheduleDestroy(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        /// <summary>
        /// Only a GameObject can be cloned: passing a component throws an invalid cast here, while
        /// Unity copies the component's whole object and returns the copy's component.
        /// </summary>
        public static Object Instantiate(Object original) { return Cloner.Clone((GameObject)original); }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject _go;
        public GameObject gameObject { get { return _go; } }
        public virtual Transform transform { get { return _go.transform; } }
        public override string name { get { return _go.name; } set { _go.name = value; } }
        public T GetComponent<T>() { return _go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return _go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return _go.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool _enabled = true;
        [NonSerialized] internal bool awoken, started, enabledCalled;
        public bool enabled
        {
            get { return _enabled; }
            set { if (_enabled == value) return; _enabled = value; Player.Refresh(this); }
        }
        public bool isActiveAndEnabled { get { return _enabled && _go.activeInHierarchy; } }
    }

    public class Coroutine { internal Stack<IEnumerator> stack = new Stack<IEnumerator>(); internal object wait; internal int frame; }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine();
            co.stack.Push(routine);
            if (!gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!"); return co; }
            coroutines.Add(co);
            Player.Step(this, co);
            return co;
        }
    }

    /// <summary>Calls a script's message method (Awake, Start, Update...) by name, private ones included.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> s_cache = new Dictionary<(Type, string), MethodInfo>();

        public static MethodInfo Find(Type type, string method)
        {
            MethodInfo m;
            if (s_cache.TryGetValue((type, method), out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == method && mi.GetParameters().Length <= 1 && !mi.IsGenericMethod) { m = mi; break; }
            s_cache[(type, method)] = m;
            return m;
        }

        public static bool Send(object target, string method, object arg = null)
        {
            MethodInfo m = Find(target.GetType(), method);
            if (m == null) return false;
            try
            {
                object ret = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (ret is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
            return true;
        }
    }
}
