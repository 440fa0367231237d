// Stand-in for the Unity engine, not Unity itself: objects, components and transforms, written
// from how the scripts in src/ use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object counts as null, as in the engine.
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return a ? ReferenceEquals(a, b) : !b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Clones the object and its children into the active scene; references to objects inside
        /// the cloned tree point at their clones.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
            GameObject clone = original.CloneTree(null, clones);
            foreach (KeyValuePair<Object, Object> pair in clones)
            {
                // Only public instance fields are copied here, while Unity copies serialized
                // fields, which also take in private fields marked SerializeField and leave out
                // public ones marked NonSerialized.
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(pair.Key);
                    field.SetValue(pair.Value, value is Object o && clones.TryGetValue(o, out Object mapped) ? mapped : value);
                }
            }
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (Component component in clones.Values.OfType<Component>())
            {
                Engine.Send(component, "Awake");
            }
            return clone;
        }

        public static void Destroy(GameObject obj, float t = 0)
        {
            Engine.destroying.Add((obj, Engine.Time + t));
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Live<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        /// <summary>
        /// A new object joins the active scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Engine.Objects.Add(this);
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Engine.Objects.FirstOrDefault(o => o.tag == tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return Tree().SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// Adds first what the type's RequireComponent attributes name, then calls Awake.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            foreach (RequireComponent required in typeof(T).GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(required.type.IsInstanceOfType))
                {
                    // A required component added here gets no Awake call, unlike in Unity, where
                    // its Awake runs as it is added.
                    Attach((Component)Activator.CreateInstance(required.type));
                }
            }
            T component = (T)Attach(Activator.CreateInstance<T>());
            Engine.Send(component, "Awake");
            return component;
        }

        /// <summary>
        /// Calls the method, public or not, on each enabled script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                Engine.Send(component, methodName, value);
            }
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// This object and its descendants, depth first.
        /// </summary>
        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
        }

        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> clones)
        {
            GameObject clone = new GameObject(name);
            clone.transform.parent = parent;
            clones[this] = clone;
            clones[transform] = clone.transform;
            foreach (Component component in components.Skip(1))
            {
                clones[component] = clone.Attach((Component)Activator.CreateInstance(component.GetType(), true));
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.CloneTree(clone.transform, clones);
            }
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public sealed class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        /// <summary>
        /// Setting the parent keeps the local values.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            // Unlike the Unity setter, which keeps the world position and rotation, this leaves
            // the local values alone, so the object moves with its new parent.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Scale plays no part here, while in Unity a parent's scale also scales the child's
            // local position.
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 forward
        {
            get { return rotation * new Vector3(0, 0, 1); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            rotation = relativeTo == Space.World ? Quaternion.AngleAxis(angle, axis) * rotation : rotation * Quaternion.AngleAxis(angle, axis);
        }
    }
}
