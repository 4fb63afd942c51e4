// Stand-in for the Unity 4 engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. Not the engine: a plain host that lets the game's scripts run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>As in the engine, a destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be cloned here, and any other original fails in Clone, whereas
            // Unity also takes a component, clones its whole object and returns the matching
            // component of the copy.
            GameObject source = original as GameObject;
            GameObject clone = GameObject.Clone(source, null, new Dictionary<Object, Object>());
            clone.transform.localPosition = source.transform.position;
            clone.transform.localRotation = source.transform.rotation;
            clone.name = source.name + "(Clone)";
            Engine.Awaken(clone);
            return clone;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = (GameObject)Instantiate(original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        /// <summary>
        /// Takes effect at once here, so the object leaves the scene and equals null straight away,
        /// whereas Unity delays the destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform) Destroy(child.gameObject);
                foreach (Component c in go.components.ToArray()) Destroy(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                Engine.objects.Remove(go);
                go.destroyed = true;
                return;
            }
            Component component = (Component)obj;
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && behaviour.awoken) Engine.Call(behaviour, "OnDestroy");
            component.gameObject.components.Remove(component);
            component.destroyed = true;
        }

        /// <summary>The host never changes level, so every object already stays.</summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public override string ToString() { return name; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;
        bool active = true;

        public Transform transform { get; private set; }
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Engine.Awaken(this);
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public bool CompareTag(string value) { return tag == value; }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive) where T : class
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in components)
                if (c is T t) found.Add(t);
            foreach (Transform child in transform.children) child.gameObject.Collect(found, includeInactive);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            Engine.Awaken(this);
            return component;
        }

        /// <summary>Finds an active object by name.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>
        /// A message that no behaviour has a method for is silently dropped here, whereas Unity
        /// logs an error for it by default.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b) Engine.Call(b, methodName, value);
        }

        /// <summary>Copies a hierarchy; map gathers each original with its copy.</summary>
        internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.active = source.active;
            go.transform.parentTransform = parent;
            if (parent != null) parent.children.Add(go.transform);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component copy = c.Copy();
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children) Clone(child.gameObject, go.transform, map);
            if (parent == null)
                foreach (Object copy in map.Values)
                    if (copy is Component c) Remap(c, map);
            return go;
        }

        /// <summary>Points a copy's references to parts of the original at the matching copies.</summary>
        static void Remap(Component copy, Dictionary<Object, Object> map)
        {
            for (Type t = copy.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(copy);
                    Object found;
                    if (value is Object o && map.TryGetValue(o, out found)) f.SetValue(copy, found);
                    else if (value is Object[] array && array.Length > 0)
                    {
                        Array mapped = (Array)array.Clone();
                        for (int i = 0; i < array.Length; i++)
                            if (array[i] != null && map.TryGetValue(array[i], out found)) mapped.SetValue(found, i);
                        f.SetValue(copy, mapped);
                    }
                }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public bool CompareTag(string value) { return gameObject.CompareTag(value); }

        internal virtual Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Pending(this, methodName, Time.time + time)); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(p => p.target == this && p.method == methodName); }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal object waiting;
        internal float until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here, whereas Unity adds the required component to the object when
        /// the script is added.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }

    /// <summary>Position, rotation and scale, each composed with the parent's.</summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = p;
                rotation = r;
                Vector3 ps = value == null ? Vector3.one : value.lossyScale;
                localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parent == null ? inParent : parent.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = (parent == null ? p : parent.InverseTransformPoint(p)) - localPosition;
            q = Quaternion.Inverse(localRotation) * q;
            return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }

        /// <summary>
        /// Matches only a direct child by its exact name, whereas Unity also accepts a path such as
        /// "a/b" to reach deeper children.
        /// </summary>
        public Transform FindChild(string name)
        {
            foreach (Transform child in children)
                if (child.name == name) return child;
            return null;
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
