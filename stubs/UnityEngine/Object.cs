// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour, Transform).
// Unity is the host engine and is not here: this keeps only what the scripts in src/ call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Object identity, the hierarchy and component lookup as Unity scripts use them; each new
    /// GameObject joins Host.all, and activating, enabling or reparenting is reported to Host,
    /// which then runs Awake, OnEnable and OnDisable.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null and converts to false, as in Unity.
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        /// <summary>
        /// This gives only the name, while Unity's Object.ToString adds the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }

        /// <summary>
        /// Host removes only GameObjects at the end of the frame, so a component passed here is
        /// queued and then dropped without being destroyed, while Unity would remove that
        /// component.
        /// </summary>
        public static void Destroy(Object obj) { Host.Destroy(obj); }
        public static void DontDestroyOnLoad(Object obj) { ((obj as Component)?.gameObject ?? obj as GameObject).kept = true; }
        public static T Instantiate<T>(T original) where T : Object { return (T)Host.Clone(original); }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool kept;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host.all.Add(this);
        }

        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return activeSelfValue && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            Host.HierarchyChanged(this, was);
        }

        public bool CompareTag(string t) { return tag == t; }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return default(T);
        }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            Host.Wake(this);
            return c;
        }
        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        /// <summary>Calls the named method on every script of this object, as Unity's SendMessage.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no script has is skipped quietly here, while Unity's default
            // RequireReceiver logs an error; the call also reaches an inactive object, which
            // Unity's SendMessage does not.
            foreach (var mb in components.OfType<MonoBehaviour>().ToList()) Host.Call(mb, methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) { return go.tag == t; }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                EnabledChanged();
            }
        }
        internal virtual void EnabledChanged() { }
    }

    public class Transform : Component
    {
        Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 positionValue;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>World position; moving an object moves its children with it.</summary>
        public Vector3 position
        {
            get { return positionValue; }
            set
            {
                Vector3 delta = value - positionValue;
                positionValue = value;
                foreach (Transform child in children) child.position += delta;
            }
        }

        public Transform parent
        {
            get { return parentValue; }
            set
            {
                bool was = gameObject.activeInHierarchy;
                parentValue?.children.Remove(this);
                parentValue = value;
                value?.children.Add(this);
                Host.HierarchyChanged(gameObject, was);
            }
        }

        public void SetParent(Transform p) { parent = p; }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public int GetSiblingIndex()
        {
            return parentValue != null ? parentValue.children.IndexOf(this)
                : Host.all.Where(g => !g.destroyed && g.transform.parent == null).ToList().IndexOf(gameObject);
        }
        public Transform root { get { return parentValue == null ? this : parentValue.root; } }
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
    }
}
