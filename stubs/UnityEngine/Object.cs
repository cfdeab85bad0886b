// Stands in for Unity's scene objects (Object, GameObject, Component, Transform, MonoBehaviour); it draws nothing.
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
        public string name;
        internal bool destroyed;

        /// <summary>
        /// A destroyed object compares equal to null, as the project's null checks expect.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o && this == o;

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// As in Unity, a destroyed object can no longer be used.
        /// </summary>
        internal void CheckAlive()
        {
            if (destroyed)
                throw new MissingReferenceException(GetType().Name + " " + name + " has been destroyed but is still used.");
        }

        /// <summary>
        /// The object goes at the end of the current frame, with its children.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // A component passed here is only flagged destroyed at frame end. It stays in its
            // object's list and hears no OnDestroy, unlike Unity, which removes it and calls its
            // OnDestroy.
            if (!(obj is null))
                PlayerLoop.pendingDestroys.Add(obj);
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject clone = original.Clone(parent);
            clone.AwakeAll();
            return clone;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            // rotation is ignored; objects here have none.
            GameObject clone = original.Clone(parent);
            clone.transform.position = position;
            clone.AwakeAll();
            return clone;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        private bool activeSelfValue = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            PlayerLoop.roots.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Activating an object awakes the behaviours that have not yet been awoken under it.
        /// </summary>
        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent, unlike Unity.
            CheckAlive();
            activeSelfValue = value;
            AwakeAll();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour)
                behaviour.Awake();
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return null;
        }

        /// <summary>
        /// A name with '/' is a path from a root object; otherwise any active object of that name.
        /// </summary>
        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                string[] path = name.Split('/');
                foreach (GameObject root in PlayerLoop.roots)
                {
                    if (root.name != path[0])
                        continue;
                    Transform current = root.transform;
                    for (int i = 1; i < path.Length && current != null; i++)
                        current = current.Find(path[i]);
                    if (current != null && current.gameObject.activeInHierarchy)
                        return current.gameObject;
                }
                return null;
            }
            return PlayerLoop.FindActive(obj => obj.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag) => PlayerLoop.FindActive(obj => obj.tag == tag);

        internal void AwakeAll()
        {
            if (!activeInHierarchy)
                return;
            foreach (Component component in components.ToArray())
                if (component is MonoBehaviour behaviour)
                    behaviour.Awake();
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.AwakeAll();
        }

        /// <summary>
        /// Copies the object, its children and its components; each component copy is a new
        /// instance holding the original's field values, with arrays copied rather than shared.
        /// </summary>
        internal GameObject Clone(Transform parent)
        {
            GameObject clone = new GameObject(name) { tag = tag, activeSelfValue = activeSelfValue };
            clone.transform.parent = parent;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localScale = transform.localScale;
            foreach (Component component in components)
            {
                if (component is Transform)
                    continue;
                Component copy = (Component)Activator.CreateInstance(component.GetType(), true);
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Every field is copied, serialized or not, and references keep pointing
                        // at the original's objects. Unity copies serialized data and points
                        // references inside the copied hierarchy at their copies.
                        object value = field.GetValue(component);
                        field.SetValue(copy, value is Array array ? array.Clone() : value);
                    }
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            foreach (Transform child in transform.children)
                child.gameObject.Clone(clone.transform);
            return clone;
        }

        internal void MarkDestroyed()
        {
            // As in Unity, a behaviour that was awoken hears OnDestroy while its object and the
            // object's other components can still be used.
            foreach (Component component in components)
                if (component is MonoBehaviour behaviour && behaviour.awoken)
                    PlayerLoop.Send(behaviour, "OnDestroy");
            foreach (Component component in components)
                component.destroyed = true;
            destroyed = true;
            foreach (Transform child in transform.children)
                child.gameObject.MarkDestroyed();
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;

        public Transform transform
        {
            get
            {
                CheckAlive();
                return gameObject.transform;
            }
        }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentValue;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentValue;
            // The local position is kept, so the world position moves. Unity's transform.parent
            // keeps the world position instead.
            set
            {
                if (parentValue is null)
                    PlayerLoop.roots.Remove(gameObject);
                else
                    parentValue.children.Remove(this);
                parentValue = value;
                if (value is null)
                    PlayerLoop.roots.Add(gameObject);
                else
                    value.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Parent rotation and scale are not applied, unlike Unity.
            get => parentValue is null ? localPosition : parentValue.position + localPosition;
            set => localPosition = parentValue is null ? value : value - parentValue.position;
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Only a direct child's name matches; Unity's Transform.Find also takes a path with '/'.
        /// </summary>
        public Transform Find(string name) => children.Find(child => child.gameObject.name == name);
    }

    public class MonoBehaviour : Component
    {
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Coroutine coroutine = new PlayerLoop.Coroutine { owner = this, routine = routine };
            if (coroutine.Step())
                PlayerLoop.coroutines.Add(coroutine);
        }

        internal void Awake()
        {
            if (awoken)
                return;
            awoken = true;
            Send("Awake");
        }

        /// <summary>
        /// Calls the behaviour's own Awake, Start, Update, LateUpdate or OnDestroy, whatever its access.
        /// </summary>
        internal void Send(string message)
        {
            Type type = GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                messages[(type, message)] = method;
            }
            if (method != null)
                ((Action)method.CreateDelegate(typeof(Action), this))();
        }
    }
}
