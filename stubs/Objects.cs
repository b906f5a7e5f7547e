// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour): just what the game's scripts and the host call. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum HideFlags { None = 0, DontSave = 52 }

    public class Object
    {
        string object_name;
        internal bool destroyed;

        public virtual string name { get { return object_name; } set { object_name = value; } }
        public HideFlags hideFlags { get; set; }

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (!Alive(a) || !Alive(b)) return !Alive(a) && !Alive(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void DontDestroyOnLoad(Object target) { Engine.Keep(target); }

        /// <summary>
        /// Only a prefab from Resources.Load carries a builder, so only such a prefab can be
        /// instantiated here. Unity instead copies any object, including scene objects and
        /// components.
        /// </summary>
        public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Engine.Instantiate(original, position, rotation);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Func<GameObject> prefab_builder;
        internal bool kept;
        bool active_self = true;

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name) : this(name, typeof(Transform)) { }

        public GameObject(string name, Type transformType)
        {
            this.name = name;
            transform = (Transform)Attach(transformType);
            Engine.roots.Add(this);
        }

        // A prefab as Resources.Load gives it: not in any scene; Instantiate runs its builder.
        internal GameObject(string name, Func<GameObject> builder)
        {
            this.name = name;
            prefab_builder = builder;
        }

        public bool activeSelf { get { return active_self; } }
        public bool activeInHierarchy
        {
            get { return active_self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active_self == value) return;
            bool was = activeInHierarchy;
            active_self = value;
            if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
        }

        Component Attach(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            Component c = Attach(typeof(T));
            Engine.Added(c);
            return (T)c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T && !c.destroyed) return (T)(object)c;
            return default(T);
        }

        public IEnumerable<T> GetComponents<T>()
        {
            foreach (Component c in components.ToArray())
                if (c is T && !c.destroyed) yield return (T)(object)c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        // Called when the component's object becomes active in the hierarchy.
        internal virtual void Activated() { }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parent_t;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return parent_t; }
            set
            {
                Vector3 world = position;
                if (parent_t != null) parent_t.children.Remove(this); else Engine.roots.Remove(gameObject);
                parent_t = value;
                if (value != null) value.children.Add(this); else Engine.roots.Add(gameObject);
                position = world;
            }
        }

        public Vector3 position
        {
            // The parent's position is added without the parent's rotation or scale, which Unity's
            // world position applies. For example, a parent at (1,0,0) turned 90 degrees with a
            // child at local (1,0,0) gives (2,0,0) here.
            get { return parent_t == null ? localPosition : parent_t.position + localPosition; }
            set { localPosition = parent_t == null ? value : value - parent_t.position; }
        }

        public Vector3 eulerAngles
        {
            // Angles are added axis by axis, unlike Unity, which composes rotations. The results
            // agree only when every turn is about the same single axis.
            get { return parent_t == null ? localEulerAngles : parent_t.eulerAngles + localEulerAngles; }
            set { localEulerAngles = parent_t == null ? value : value - parent_t.eulerAngles; }
        }

        public Quaternion rotation
        {
            get { return new Quaternion(eulerAngles); }
            set { eulerAngles = value.eulerAngles; }
        }

        // Finds a descendant by a name or an "a/b" path of names.
        public Transform FindChild(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public int GetSiblingIndex()
        {
            return parent_t == null ? Engine.roots.IndexOf(gameObject) : parent_t.children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> list = parent_t.children;
            list.Remove(this);
            list.Insert(Math.Min(index, list.Count), this);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        internal float width = 100, height = 100;
        public Rect rect { get { return new Rect(0, 0, width, height); } }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) width = size; else height = size;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled runs no OnEnable or OnDisable here, as it does in Unity. The flag is
        /// only read when the object is activated, deactivated, or stepped.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(string methodName) { return Engine.StartCoroutine(this, methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value) { return Engine.StartCoroutine(this, methodName, value); }

        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time, 0); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Invoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }
        public bool IsInvoking() { return Engine.invokes.Exists(i => i.owner == this); }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resume_at;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
