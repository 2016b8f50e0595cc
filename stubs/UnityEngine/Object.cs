// A plain stand-in for the Unity engine's objects: no renderer, no physics, rotation and scale not applied.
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

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        // Copies the original with its children and components; references into the original point into the copy.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            var copy = Copy(original, copies);
            foreach (var (from, to) in copies)
                if (from is Component && !(from is Transform))
                    foreach (var field in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                        field.SetValue(to, Counterpart(field.GetValue(from), copies));
            copy.transform.position = position;
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (var component in original.components)
                copies[component] = copy.Add(component.GetType());
            foreach (var child in original.transform.children)
            {
                var childCopy = Copy(child.gameObject, copies);
                childCopy.transform.parent = copy.transform;
                childCopy.transform.offset = child.offset;
            }
            return copy;
        }

        static object Counterpart(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o && copies.TryGetValue(o, out var copy))
                return copy;
            if (value is Object[] array)
            {
                var copied = (Object[])array.Clone();
                for (int i = 0; i < copied.Length; i++)
                    copied[i] = (Object)Counterpart(copied[i], copies);
                return copied;
            }
            return value;
        }

        // Removes the object with its children: they count as null from then on and get no Update.
        public static void Destroy(GameObject obj)
        {
            // Removal happens at once here; Unity delays the destruction until after the current
            // frame's Update calls.
            obj.transform.parent?.children.Remove(obj.transform);
            obj.Drop();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        bool awoken;

        // The engine's call of the script's own Awake (once) and Update.
        internal void Run()
        {
            if (!awoken)
            {
                awoken = true;
                // Here Awake runs on the first frame the script is enabled with its object active,
                // and Start is never called. Unity calls Awake when an active object is created or
                // loaded, even for a disabled script, then calls Start before the first Update.
                Call("Awake");
            }
            Call("Update");
        }

        void Call(string message) =>
            GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        // The first active object of that name.
        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)Add(typeof(T));

        internal Component Add(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                Engine.behaviours.Add(behaviour);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal void Drop()
        {
            destroyed = true;
            Engine.objects.Remove(this);
            foreach (var component in components)
            {
                component.destroyed = true;
                Engine.behaviours.Remove(component as MonoBehaviour);
            }
            foreach (var child in transform.children)
                child.gameObject.Drop();
        }
    }

    // A child's world position is its parent's plus its own offset.
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        internal Vector3 offset;

        public Vector3 position
        {
            get => parentTransform == null ? offset : parentTransform.position + offset;
            set => offset = parentTransform == null ? value : value - parentTransform.position;
        }

        // Keeps the world position, as the engine does.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        /// <summary>
        /// Always one here; Unity multiplies in the scales of the parents.
        /// </summary>
        public Vector3 lossyScale => new Vector3(1, 1, 1);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}
