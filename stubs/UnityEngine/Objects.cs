// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour and Transform, with the
// cloning, finding and destroying that the game's scripts call. Not the engine: plain and small.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    /// <summary>
    /// Imitates Unity's object model. An Object counts as null once its destroyed flag is set, and
    /// every GameObject registers itself with Host and owns its component list. Instantiate clones
    /// a whole hierarchy by first mapping each original object to its copy, then copying fields
    /// through that map so that references inside the copy point into it, before Awake runs.
    /// Destroy only queues the object in Host.destroys with the time it falls due.
    /// </summary>
    public class Object {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b) {
            if (!Alive(a) || !Alive(b)) return !Alive(a) && !Alive(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && !Alive(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        /// <summary>Clones the object's GameObject with its children and components; references
        /// inside the cloned hierarchy point to the clone's own. Awake runs on the clone at once.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            GameObject source = original as GameObject ?? ((Component) original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(source, map);
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Host.AwakeTree(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map) {
            var clone = new GameObject(source.name + (source.transform.parent == null ? "(Clone)" : ""));
            clone.tag = source.tag;
            clone.layer = source.layer;
            clone.active = source.active;
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localScale = source.transform.localScale;
            clone.transform.angle = source.transform.angle;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = clone.Attach((Component) Activator.CreateInstance(c.GetType(), true));
            foreach (Transform child in source.transform)
                CloneTree(child.gameObject, map).transform.SetParentLocal(clone.transform);
            return clone;
        }

        // Unity copies a script's serialized (public) fields; the engine's own types keep all of theirs.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map) {
            if (from is Behaviour) ((Behaviour) to).enabled = ((Behaviour) from).enabled;
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((engine || f.IsPublic) && !f.IsInitOnly)
                        f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map) {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : value;
            if (value is Array array) {
                Array copy = (Array) array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IDictionary dictionary) {
                var copy = (IDictionary) Activator.CreateInstance(value.GetType());
                foreach (DictionaryEntry entry in dictionary) copy[entry.Key] = entry.Value;
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType) {
                var copy = (IList) Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float seconds) { if (obj) Host.destroys.Add((obj, Time.time + seconds)); }

        public static void DontDestroyOnLoad(Object obj) {
            GameObject go = obj as GameObject ?? ((Component) obj).gameObject;
            go.transform.root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T) FindObjectsOfType(typeof(T)).FirstOrDefault(); }

        /// <summary>
        /// Only components are searched, so asking for GameObject gives an empty array here,
        /// whereas Unity returns the active GameObjects.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type) {
            var found = Host.Objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            var result = (Object[]) Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return result;
        }
    }

    public sealed class GameObject : Object {
        internal List<Component> components = new List<Component>();
        internal bool active = true, prefab, kept;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject(string name) {
            this.name = name;
            transform = (Transform) Attach(new Transform());
            Host.all.Add(this);
        }

        internal Component Attach(Component c) {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        internal bool isPrefab { get { return transform.root.gameObject.prefab; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value) {
            active = value;
            if (value) Host.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T) AddComponent(typeof(T)); }

        public Component AddComponent(Type type) {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            Component c = Attach((Component) Activator.CreateInstance(type, true));
            // A script's public arrays, lists and strings are never null after Unity's serialization.
            for (Type t = type; t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (f.GetValue(c) == null && !f.IsInitOnly) {
                        if (f.FieldType == typeof(string)) f.SetValue(c, "");
                        else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                        else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
                    }
            Host.AwakeTree(this);
            return c;
        }

        public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        /// <summary>
        /// The name is matched whole, whereas Unity also follows a slash-separated path here.
        /// </summary>
        public static GameObject Find(string name) { return Host.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
        /// <summary>
        /// A tag that is not defined simply finds nothing and gives null in this stub, whereas
        /// Unity throws for it.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return Host.Objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

        /// <summary>Calls that method on each of the object's scripts, as an NGUI button does; says
        /// so when none of them has it.</summary>
        public void SendMessage(string methodName) {
            MonoBehaviour[] receivers = GetComponents<MonoBehaviour>().Where(b => Host.Method(b, methodName) != null).ToArray();
            if (receivers.Length == 0) Debug.Log("SendMessage " + methodName + " has no receiver!");
            foreach (MonoBehaviour b in receivers) Host.Call(b, methodName);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } }
        internal bool awoken;

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
        public AudioSource audio { get { return gameObject.audio; } }
    }

    public class Behaviour : Component {
        /// <summary>
        /// A plain field: switching it calls no OnEnable or OnDisable here, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
        internal bool started;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    /// <summary>Position, scale and a rotation about z, local to the parent.</summary>
    public class Transform : Component, IEnumerable {
        Vector3 local;
        Vector3 scale = Vector3.one;
        internal float angle;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return local; } set { local = value; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }

        public Vector3 position {
            get { return parentTransform == null ? local : parentTransform.ToWorld(local); }
            set { local = parentTransform == null ? value : parentTransform.ToLocal(value); }
        }

        float worldAngle { get { return angle + (parentTransform == null ? 0f : parentTransform.worldAngle); } }
        internal Vector3 lossyScale { get { return parentTransform == null ? scale : Vector3.Scale(scale, parentTransform.lossyScale); } }

        Vector3 ToWorld(Vector3 p) { return position + Rotate(Vector3.Scale(p, lossyScale), worldAngle); }
        Vector3 ToLocal(Vector3 p) {
            Vector3 d = Rotate(p - position, -worldAngle), s = lossyScale;
            return new Vector3(d.x / s.x, d.y / s.y, d.z / (s.z == 0 ? 1 : s.z));
        }
        static Vector3 Rotate(Vector3 v, float degrees) {
            float r = degrees * Mathf.Deg2Rad, c = Mathf.Cos(r), s = Mathf.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }

        public Quaternion rotation {
            get { return Quaternion.Euler(0, 0, worldAngle); }
            set { angle = value.eulerAngles.z - (parentTransform == null ? 0f : parentTransform.worldAngle); }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }

        /// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
        public Transform parent {
            get { return parentTransform; }
            set {
                if (value == parentTransform) return;
                Vector3 p = position, s = lossyScale;
                float a = worldAngle;
                SetParentLocal(value);
                position = p;
                rotation = Quaternion.Euler(0, 0, a);
                Vector3 ps = value == null ? Vector3.one : value.lossyScale;
                scale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / (ps.z == 0 ? 1 : ps.z));
            }
        }

        internal void SetParentLocal(Transform value) {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null) value.children.Add(this);
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        /// <summary>
        /// Only direct children are matched, by their whole name, whereas Unity's Find also follows
        /// a slash-separated path to deeper children.
        /// </summary>
        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name && !c.destroyed); }

        public void Translate(float x, float y, float z) { position += Rotate(new Vector3(x, y, z), worldAngle); }
        /// <summary>
        /// The x and y of eulers are dropped, unlike Unity, which applies all three.
        /// </summary>
        public void Rotate(Vector3 eulers) { angle += eulers.z; }

        public IEnumerator GetEnumerator() { return children.Where(c => !c.destroyed).ToList().GetEnumerator(); }
    }
}
