// Stand-in for the Unity engine: Object (fake null, Destroy, Instantiate, FindObjectOfType),
// GameObject, Component and Behaviour. Plain: it only keeps the objects and sends their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;
        string _name = "";
        public virtual string name { get { return _name; } set { _name = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && !this); }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { EngineLoop.Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { EngineLoop.Destroy(obj, t); }

        public static T Instantiate<T>(T original) where T : Object
        {
            Transform t = Root(original).transform;
            return Clone(original, t.position, t.rotation, null);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Clone(original, position, rotation, null);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Clone(original, position, rotation, parent);
        }

        public static T FindObjectOfType<T>() where T : Object { return EngineLoop.Find<T>(); }

        static GameObject Root(Object o) { return o is GameObject g ? g : ((Component)o).gameObject; }

        static T Clone<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            GameObject src = Root(original);
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool was = EngineLoop.building;
            EngineLoop.building = true;
            GameObject copy = CopyTree(src, null, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            copy.name = src.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            EngineLoop.building = was;
            if (!was && copy.activeInHierarchy) EngineLoop.Activate(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? typeof(RectTransform) : null);
            go.tag = src.tag; go.layer = src.layer; go.activeField = src.activeSelf;
            map[src] = go; map[src.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
                if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in src.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        /// Unity copies the serialized fields: public ones of the game's scripts, all of the engine's own.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabledField = b.enabledField;
            bool engine = from.GetType().Assembly == typeof(Object).Assembly;
            // For the game's scripts Unity also copies private fields marked SerializeField; here
            // only their public fields are copied.
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((engine || f.IsPublic) && !f.IsNotSerialized && !f.IsInitOnly)
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Any other value, such as an int array, a List<int> or an instance of a plain
            // serializable class, is shared by the original and the clone here, where Unity's
            // serialization gives the clone its own copy.
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeField = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        /// (host) Builds an object in the loaded scene; a RectTransform type makes it a UI object.
        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, Type transformType)
        {
            this.name = name;
            transform = transformType == typeof(RectTransform) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            EngineLoop.objects.Add(this);
        }

        public bool activeSelf { get { return activeField; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && activeField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == activeField || destroyed) return;
            if (EngineLoop.building) { activeField = value; return; }
            bool before = activeInHierarchy;
            if (!value && before) EngineLoop.Deactivate(this);
            activeField = value;
            if (value && activeInHierarchy) EngineLoop.Activate(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default(T);
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (!EngineLoop.building && activeInHierarchy) EngineLoop.Wake(c);
            return c;
        }

        /// (host) Calls the named method on every script of this object, as an animation event does.
        public void SendMessage(string methodName) { EngineLoop.Send(this, methodName); }
        public bool CompareTag(string t) { return tag == t; }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        /// <summary>
        /// Collects from inactive children too, unlike Unity's GetComponentsInChildren without
        /// arguments, which leaves out components on inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }
        static void Collect<T>(Transform t, List<T> found)
        {
            foreach (Component c in t.gameObject.components) if (c is T x) found.Add(x);
            foreach (Transform child in t.children) Collect(child, found);
        }
        public bool CompareTag(string t) { return gameObject.tag == t; }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;
        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (value == enabledField) return;
                enabledField = value;
                if (EngineLoop.building || !gameObject.activeInHierarchy || !(this is MonoBehaviour mb)) return;
                if (value) EngineLoop.Call(mb, "OnEnable"); else EngineLoop.Call(mb, "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// A method name the script lacks is dropped silently when it falls due, where Unity logs
        /// an error that the method couldn't be called.
        /// </summary>
        public void Invoke(string methodName, float time) { EngineLoop.invokes.Add(new EngineLoop.Invocation { owner = this, method = methodName, due = Time.time + time }); }
        public void CancelInvoke() { EngineLoop.invokes.RemoveAll(i => i.owner == (object)this); }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = EngineLoop.Method(GetType(), methodName);
            return StartCoroutine(methodName, (IEnumerator)m.Invoke(this, null));
        }
        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(null, routine); }
        Coroutine StartCoroutine(string methodName, IEnumerator routine)
        {
            var co = new Coroutine { owner = this, name = methodName, routine = routine };
            // On an inactive object this returns a coroutine that never runs and reports nothing,
            // where Unity logs an error that the coroutine couldn't be started.
            if (!gameObject.activeInHierarchy) return co;
            EngineLoop.coroutines.Add(co);
            EngineLoop.Advance(co);
            return co;
        }
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in EngineLoop.coroutines) if (co.owner == (object)this && co.name == methodName) co.done = true;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int resumeFrame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
}
