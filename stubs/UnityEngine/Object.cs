// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
// Every GameObject made is in the scene; Destroy takes effect at the end of the frame, after which the object equals null.
// Fields start as the engine's serializer leaves them, and Instantiate copies public fields as it does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; } = "";

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return a ? (bool)b && ReferenceEquals(a, b) : !b; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other && this == other; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object o) { if (o) { Engine.destroying.Add(o); } }

        public static T FindObjectOfType<T>() where T : Component { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        // Returns an active copy with its children: public fields copied, lists copied, and references to the
        // original's objects and components pointed at the copy's.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = Clone(original, null, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                Component from = (Component)pair.Key, to = (Component)pair.Value;
                if (from is Behaviour) { ((Behaviour)to).enabled = ((Behaviour)from).enabled; }
                foreach (FieldInfo f in PublicFields(from.GetType()))
                {
                    object value = f.GetValue(from);
                    if (value is IList list && f.FieldType.IsGenericType)
                    {
                        IList copied = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (object item in list) { copied.Add(item != null && map.ContainsKey(item) ? map[item] : item); }
                        value = copied;
                    }
                    else if (value != null && map.ContainsKey(value)) { value = map[value]; }
                    f.SetValue(to, value);
                }
            }
            copy.active = true;
            copy.transform.position = position;
            copy.transform.eulerAngles = rotation.eulerAngles;
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name) { layer = original.layer, tag = original.tag, active = original.active };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform))) { map[c] = copy.AddComponent(c.GetType()); }
            foreach (Transform child in original.transform) { Clone(child.gameObject, copy.transform, map); }
            return copy;
        }

        internal static IEnumerable<FieldInfo> PublicFields(Type t)
        {
            return t.GetFields(BindingFlags.Public | BindingFlags.Instance);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public int layer;
        public string tag = "Untagged";
        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value) { active = value; }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        // As the engine's serializer leaves them, public string fields start as "" and public lists empty.
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            foreach (FieldInfo f in PublicFields(type).Where(f => f.GetValue(c) == null))
            {
                if (f.FieldType == typeof(string)) { f.SetValue(c, ""); }
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) { f.SetValue(c, Activator.CreateInstance(f.FieldType)); }
            }
            components.Add(c);
            if (c is MonoBehaviour) { Engine.behaviours.Add((MonoBehaviour)c); }
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) { Debug.Log(message); }

        // Runs the routine up to its first yield now; the frame loop runs the rest.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            if (Engine.Step(co)) { Engine.coroutines.Add(co); }
            return co;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
    }

    // Children sit at their parent's position plus their local position; the scene neither rotates nor scales parents.
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 keep = position;
                if (parentTransform != null) { parentTransform.children.Remove(this); }
                parentTransform = value;
                if (value != null) { value.children.Add(this); }
                position = keep;
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public void Rotate(Vector3 eulers)
        {
            Vector3 r = eulerAngles + eulers;
            eulerAngles = new Vector3((r.x % 360 + 360) % 360, (r.y % 360 + 360) % 360, (r.z % 360 + 360) % 360);
        }

        public IEnumerator GetEnumerator() { return children.Where(c => !c.gameObject.destroyed).ToList().GetEnumerator(); }
    }
}
