// Stand-in for the Unity engine: objects, GameObjects, components, transforms and MonoBehaviour
// messages, with the semantics the scripts rely on (destroyed objects compare to null, Destroy at
// the end of the frame, Instantiate copies a tree and re-points references inside it).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name = "";
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>Copies the GameObject tree of original under parent (see FrameLoop for the messages).</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && from is not Transform) CopyFields(from, (Component)pair.Value, map);
            copy.transform.SetParent(parent);
            if (copy.activeInHierarchy) copy.Activate(true);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localScale = source.transform.localScale;
            ((RectTransform)copy.transform).rect = ((RectTransform)source.transform).rect;
            foreach (Component c in source.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            // Every instance field is copied, private and non-serialized ones too, while Unity's
            // Instantiate copies only serialized fields and leaves the rest at their defaults.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            if (value is Events.UnityEventBase) return Activator.CreateInstance(value.GetType());
            if (value is Object[] array)
            {
                var copy = (Object[])array.Clone();
                for (int i = 0; i < copy.Length; i++) copy[i] = (Object)Remap(copy[i], map);
                return copy;
            }
            return value;
        }

        /// <summary>Marks the object for destruction at the end of the current frame.</summary>
        public static void Destroy(Object obj)
        {
            // Unity removes a destroyed component from its GameObject. Here the component stays in
            // the components list and is only marked destroyed at the end of the frame, so
            // GetComponent can still return it, and it then compares equal to null.
            if (obj) FrameLoop.pendingDestroy.Add(obj);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; internal set; } = true;
        public Transform transform => (Transform)components[0];

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject here gets a RectTransform as its first component, while a new
            // GameObject in Unity gets a plain Transform.
            components.Add(new RectTransform { gameObject = this });
            all.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelf || destroyed) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Activate(!was);
        }

        /// <summary>Sends Awake/OnEnable (or OnDisable) to the behaviours of this tree that changed state.</summary>
        internal void Activate(bool enable)
        {
            if (enable != activeInHierarchy) return;
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.SetEnabled(enable);
            foreach (var child in transform.children.ToList())
                if (child.gameObject.activeSelf) child.gameObject.Activate(enable);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy) b.SetEnabled(true);
            return c;
        }

        /// <summary>
        /// Only an exact name matches here, while Unity's GameObject.Find also accepts a path with
        /// '/' separators.
        /// </summary>
        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        internal void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) Activate(false);
            foreach (var child in transform.children.ToList()) child.gameObject.DestroyNow();
            transform.SetParent(null);
            destroyed = true;
            foreach (var c in components) c.destroyed = true;
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get => _parent; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void SetParent(Transform p)
        {
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>Set by the scene; there is no layout pass.</summary>
        public Rect rect;
    }

    public class MonoBehaviour : Component
    {
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        bool awoken;
        internal bool enabled, started;

        internal void SetEnabled(bool value)
        {
            if (value && !awoken) { awoken = true; SendMessage("Awake"); }
            if (value == enabled) return;
            enabled = value;
            if (value) FrameLoop.behaviours.Add(this); else FrameLoop.behaviours.Remove(this);
            SendMessage(value ? "OnEnable" : "OnDisable");
        }

        /// <summary>Calls the parameterless method of that name, private or public, as Unity does.</summary>
        internal void SendMessage(string message)
        {
            var key = (GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(this, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        public Coroutine StartCoroutine(IEnumerator routine) => FrameLoop.Start(this, routine);

        public void StopAllCoroutines() => FrameLoop.StopAll(this);
    }
}
