// Plain stand-in for the game engine (UnityEngine): objects, components and the scene graph.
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

        /// <summary>Copies a GameObject with its components' public fields and its children, as a prefab is copied.</summary>
        public static Object Instantiate(Object original)
        {
            // Only a GameObject is accepted here, and the copy keeps the original's name. Unity
            // can also copy a lone component, and it names the copy with (Clone) added.
            GameObject copy = ((GameObject)original).Clone(null);
            Host.AwakeAll(copy);
            return copy;
        }

        /// <summary>The object goes at the end of the frame.</summary>
        public static void Destroy(Object obj) { Host.doomed.Add((GameObject)obj); }

        public static void DontDestroyOnLoad(Object obj) { ((GameObject)obj).kept = true; }

        /// <summary>The components of that type on active objects, in an array of that type.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = Host.Live().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            Object[] array = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, array, found.Length);
            return array;
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }

        // A destroyed object equals null, as on the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = (object)a == null || a.destroyed, bGone = (object)b == null || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Camera camera { get { return GetComponent<Camera>(); } }
        public GameObject gameObject { get { return this; } }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            if (!Host.building && activeInHierarchy) Host.Awake(component);
            return component;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Host.AwakeAll(this);
        }

        /// <summary>
        /// Only a whole name matches here; Unity also takes a path, such as a parent's and a
        /// child's names split by a slash.
        /// </summary>
        public static GameObject Find(string name) { return Host.Live().FirstOrDefault(g => g.name == name); }

        /// <summary>Calls the method of that name on every component that has it, as an animation event does.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToList()) Host.Call(c, methodName, value == null ? new object[0] : new[] { value });
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name) { layer = layer, tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            foreach (Component c in components)
            {
                Component target = c is Transform ? copy.transform : (Component)Activator.CreateInstance(c.GetType());
                // Only public fields are copied here, and a field that refers to another object
                // still points at the original's. Unity also copies serialized private fields, and
                // it points references inside the copied hierarchy at their copies.
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) f.SetValue(target, f.GetValue(c));
                if (!(c is Transform)) copy.Attach(target);
            }
            foreach (Transform child in transform.children.ToList()) child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the named method as a coroutine: up to its first yield now, the rest in later frames.
        /// A value is its one argument, and fails the call of a method that takes none.</summary>
        public void StartCoroutine(string methodName, object value = null)
        {
            MethodInfo method = Host.Find(GetType(), methodName);
            Host.StartRoutine(this, (IEnumerator)method.Invoke(this, value == null ? null : new[] { value }));
        }

        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>Keeps one position and rotation: local and world are the same in this stand-in.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Quaternion localRotation { get { return rotation; } set { rotation = value; } }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void LookAt(Vector3 target)
        {
            Vector3 d = target - position;
            if (d.magnitude == 0) return;
            rotation = Quaternion.Euler(-Mathf.Asin(d.y / d.magnitude) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
        }
    }
}
