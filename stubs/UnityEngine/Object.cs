// A plain stand-in for the Unity engine, not the engine: objects, components and transforms,
// with only the members that PackAttack's scripts call and the few that example/ and tests need.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null and tests false.
        static bool Alive(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject is destroyed, and at once; Unity also destroys a component passed to
        /// it and delays destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj) => (obj as GameObject)?.Kill();

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static GameObject Instantiate(GameObject original) => original.Copy(original.name + "(Clone)", null);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Instantiate(original);
            copy.transform.localPosition = position;
            copy.transform.localEulerAngles = rotation.eulerAngles;
            return copy;
        }

        // The components of type T on active objects, oldest first.
        public static T[] FindObjectsOfType<T>() where T : Component =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>(); // live objects, oldest first
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool activeSelf = true;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, whereas Unity gives a new GameObject a plain
            // Transform.
            transform = AddComponent<RectTransform>();
            all.Add(this);
        }

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            // No Awake or OnEnable runs when a component is added, unlike Unity, which calls Awake
            // at once on an active object; scripts here first run at their Start in Engine.Frame.
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        // A copy with its children and components; only public fields are copied, as Unity copies what it serializes.
        internal GameObject Copy(string copyName, Transform parent)
        {
            var copy = new GameObject(copyName) { tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            foreach (Component c in components)
            {
                // Field values are copied as they are, so a reference to the original's own
                // components or children still points to the original; Unity's Instantiate
                // redirects such references to the copies.
                Component target = c is Transform ? copy.transform : copy.AddComponent(c.GetType());
                foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    field.SetValue(target, field.GetValue(c));
            }
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Copy(child.gameObject.name, copy.transform);
            return copy;
        }

        internal void Kill()
        {
            destroyed = true;
            all.Remove(this);
            components.ForEach(c => c.destroyed = true);
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Kill();
            transform.parent = null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);

        public static void print(object message) => Console.WriteLine(message);

        // Calls the script's own method of that name, private or not, where it has one.
        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    // In 2D: positions through the parents, rotation about z.
    public class Transform : Component
    {
        public Vector3 localPosition, localEulerAngles, localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform Find(string childName) => children.FirstOrDefault(c => c.gameObject.name == childName);

        float angle => localEulerAngles.z + (parent == null ? 0 : parent.angle);

        public Quaternion rotation => new Quaternion { eulerAngles = new Vector3(0, 0, (angle % 360 + 360) % 360) };

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.ToWorld(localPosition);
            set => localPosition = parent == null ? value : parent.ToLocal(value);
        }

        Vector3 ToWorld(Vector3 v)
        {
            v = localPosition + Turn(new Vector3(v.x * localScale.x, v.y * localScale.y, v.z * localScale.z), localEulerAngles.z);
            return parent == null ? v : parent.ToWorld(v);
        }

        Vector3 ToLocal(Vector3 v)
        {
            v = Turn((parent == null ? v : parent.ToLocal(v)) - localPosition, -localEulerAngles.z);
            return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
        }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            float cos = Mathf.Cos(degrees * Mathf.Deg2Rad), sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }
    }

    public class RectTransform : Transform { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
