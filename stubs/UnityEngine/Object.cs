// Stand-in for the Unity engine, written from what these scripts call: objects, components and
// the copies that Instantiate makes.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // False for null or destroyed, so that `if (!player)` works.
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        // Copies the original's whole hierarchy into the level; references into that hierarchy
        // point at the copy's counterparts.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            // Only a GameObject can be copied here; a component passed in throws
            // InvalidCastException. Unity copies that component's object and returns the copied
            // component.
            GameObject copy = ((GameObject)original).Copy(map, null);
            foreach (var pair in map)
            {
                if (!(pair.Key is Component)) continue;
                // Only public instance fields are carried over. Private fields, even those Unity
                // serializes, keep their defaults in the copy.
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(pair.Key);
                    Object counterpart;
                    if (value is Object && map.TryGetValue((Object)value, out counterpart)) value = counterpart;
                    field.SetValue(pair.Value, value);
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        // Done at the end of the frame.
        public static void Destroy(Object o)
        {
            // A component passed here throws InvalidCastException, whereas Unity removes just that
            // component.
            Engine.Destroy((GameObject)o);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Animation animation { get { return gameObject.animation; } }
        public AudioSource audio { get { return gameObject.audio; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(string type)
        {
            return gameObject.components.Find(c => c.GetType().Name == type);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; internal set; } = true;

        // A new object belongs to the running level.
        public GameObject(string name)
        {
            this.name = name;
            Add(typeof(Transform));
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(c => c is T);
        }

        // Also adds what [RequireComponent] names.
        public T AddComponent<T>() where T : Component
        {
            return (T)Add(typeof(T));
        }

        Component Add(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Exists(c => required.type.IsInstanceOfType(c))) Add(required.type);
            }
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // An inactive object gets no calls and isn't found.
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public static GameObject Find(string name)
        {
            // This matches an exact name only; Unity also accepts a path with slashes.
            return Engine.objects.Find(o => o.activeSelf && o.name == name);
        }

        internal GameObject Copy(Dictionary<Object, Object> map, Transform parent)
        {
            var copy = new GameObject(name);
            copy.activeSelf = activeSelf;
            copy.transform.parent = parent;
            copy.transform.local = transform.local;
            copy.transform.localRotation = transform.localRotation;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                var component = (Component)Activator.CreateInstance(c.GetType());
                component.gameObject = copy;
                copy.components.Add(component);
                map[c] = component;
            }
            foreach (Transform child in transform.children) child.gameObject.Copy(map, copy.transform);
            return copy;
        }
    }
}
