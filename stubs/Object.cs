// Stand-in for the Unity engine: objects, game objects, components, behaviours and the transform
// hierarchy, with the members that src/ calls and the few that the host part needs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { DontSave = 52 }

    public class SerializeField : Attribute { }

    public class Object
    {
        public string name;
        public HideFlags hideFlags;
        internal bool destroyed;

        // As in Unity, a destroyed object is false and equals null.
        static bool Alive(Object o) => !(o is null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !Alive(a) && !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Gives the name alone; Unity's Object.ToString adds the type in brackets, so materials
        /// print here as bare names.
        /// </summary>
        public override string ToString() => name;

        /// <summary>
        /// Copies the game object's tree with its components' fields; references inside the tree
        /// point at the copies. The copy is live and each behaviour's Awake runs before it returns.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // Only a game object can be copied here: passing a component throws an
            // InvalidCastException, while Unity copies that component's game object and returns
            // the copied component.
            var copy = Copy((GameObject)(Object)original, parent, map);
            foreach (var k in map.Values.OfType<Component>().Where(k => !(k is Transform)))
                for (var t = k.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(k) is Object v && map.TryGetValue(v, out var m))
                            f.SetValue(k, m);
            foreach (var b in map.Values.OfType<MonoBehaviour>().ToList())
                Engine.Wake(b);
            return (T)(Object)copy;
        }

        static GameObject Copy(GameObject o, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(o.name) { tag = o.tag };
            Transform s = o.transform, t = g.transform;
            map[o] = g;
            map[s] = t;
            t.Attach(parent);
            t.localPosition = s.localPosition;
            t.localRotation = s.localRotation;
            t.localScale = s.localScale;
            foreach (var c in o.components.Skip(1)) {
                // A memberwise clone copies every field, private and non-serialized ones too,
                // where Unity's copy carries only serialized fields.
                var k = (Component)c.MemberwiseClone();
                k.gameObject = g;
                g.components.Add(k);
                map[c] = k;
            }
            foreach (var child in s.children)
                Copy(child.gameObject, t, map);
            return g;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object o)
        {
            if (o) Engine.doomed.Add(o);
        }

        public static void DestroyImmediate(Object o)
        {
            if (!o) return;
            o.destroyed = true;
            if (o is GameObject g) {
                foreach (var c in g.transform.children.ToList())
                    DestroyImmediate(c.gameObject);
                g.transform.Attach(null);
                foreach (var c in g.components)
                    c.destroyed = true;
                Engine.objects.Remove(g);
            } else if (o is Component c) {
                c.gameObject.components.Remove(c);
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool live = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (live && c is MonoBehaviour b) Engine.Wake(b);
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        /// <summary>Live objects only, in the order they were made.</summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag);

        /// <summary>
        /// An unknown tag gives an empty array here, unlike Unity, which throws for a tag that is
        /// not defined; there is also no active flag to filter on.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    /// <summary>Gets the messages Awake, Start, Update and OnMouseDown by name, as in Unity.</summary>
    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Returns nothing, where Unity's StartCoroutine returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
    }

    /// <summary>Scale is kept but not passed on to the children.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform up;
        internal List<Transform> children = new List<Transform>();

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        internal void Attach(Transform parent)
        {
            up?.children.Remove(this);
            up = parent;
            up?.children.Add(this);
        }

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent {
            get => up;
            set {
                var p = position;
                var r = rotation;
                Attach(value);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position {
            get => up ? up.position + up.rotation * localPosition : localPosition;
            set => localPosition = up ? Quaternion.Inverse(up.rotation) * (value - up.position) : value;
        }

        public Quaternion rotation {
            get => up ? up.rotation * localRotation : localRotation;
            set => localRotation = up ? Quaternion.Inverse(up.rotation) * value : value;
        }

        /// <summary>Turns about the object's own axis.</summary>
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
    }
}
