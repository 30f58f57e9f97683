// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// MonoBehaviour): a destroyed object equals null, AddComponent runs Awake, Destroy runs OnDestroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static readonly List<Object> live = new List<Object>();
        internal bool destroyed;

        public string name { get; set; }

        public Object()
        {
            lock (live) live.Add(this);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name ?? GetType().Name;

        /// <summary>
        /// Unity defers Destroy until after the current frame's update loop; this stub destroys at
        /// once, so the object already compares equal to null on the next line.
        /// </summary>
        public static void Destroy(Object obj) => Destroy(obj, 0f);

        /// <summary>Destroys the object at once, whatever the delay.</summary>
        public static void Destroy(Object obj, float delay)
        {
            if (obj is null || obj.destroyed) return;
            obj.DestroyNow();
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
            lock (live) live.Remove(this);
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Unity skips objects on inactive GameObjects by default, but this stub also returns
            // components whose GameObject was set inactive.
            lock (live) return live.OfType<T>().Where(o => !o.destroyed && !(o is Component c && c.gameObject == null)).ToArray();
        }

        /// <summary>Calls a Unity message method (Awake, Start, OnDestroy, ...) declared at any visibility.</summary>
        internal static void SendMessageTo(object target, string method)
        {
            for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    object result = m.Invoke(target, null);
                    if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
                    return;
                }
            }
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        private bool active = true;

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;

        public GameObject() : this("GameObject") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            components.Add(transform);
        }

        /// <summary>
        /// Only the flag is stored; unlike Unity, no OnEnable or OnDisable message is sent.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            SendMessageTo(c, "Awake");
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>
        /// includeInactive is only passed down, so inactive children are searched either way,
        /// whereas Unity skips them unless it is true.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>(GetComponents<T>());
            foreach (Transform child in transform.Children)
                found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            return found.ToArray();
        }

        internal void RemoveComponent(Component c) => components.Remove(c);

        internal override void DestroyNow()
        {
            if (destroyed) return;
            destroyed = true;
            foreach (Transform child in transform.Children.ToList()) child.gameObject.DestroyNow();
            foreach (Component c in components.ToList()) c.DestroyNow();
            transform.SetParent(null);
            base.DestroyNow();
        }
    }

    public class Component : Object
    {
        private GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner?.transform;

        internal void Attach(GameObject go)
        {
            owner = go;
            name = go.name;
        }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);

        internal override void DestroyNow()
        {
            if (destroyed) return;
            // Unity refuses to destroy a Transform and logs an error, but this stub destroys the
            // whole GameObject instead.
            if (this is Transform && owner != null && !owner.destroyed) { owner.DestroyNow(); return; }
            SendMessageTo(this, "OnDestroy");
            if (this is MonoBehaviour mb) Frames.StopAll(mb);
            owner?.RemoveComponent(this);
            base.DestroyNow();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Frames.Start(this, routine);

        public void StopCoroutine(Coroutine routine) => Frames.Stop(routine);

    }

    /// <summary>Plays a GameObject's animations; nothing is animated here.</summary>
    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var o = (T)Activator.CreateInstance(typeof(T), true);
            SendMessageTo(o, "Awake");
            return o;
        }
    }
}
