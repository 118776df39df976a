// Stand-in for the Unity engine (not the engine itself): objects, components, the hierarchy,
// Instantiate and Destroy. Written from the game's calls and shared/ENGINE.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is dropped, so AddComponent never adds the required component, whereas Unity
        /// adds it along with the one asked for.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public enum Space { World, Self }

    public class Object
    {
        private string _name = "";
        // Set when Destroy takes effect; a destroyed object compares equal to null, as in the engine.
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override string ToString() { return name; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Clone(original, position, rotation);
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (!(obj is null) && !obj.destroyed)
                Engine.destroyQueue.Add((obj, t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // The root of the hierarchy is kept even when target is a child; Unity honours
            // DontDestroyOnLoad only for a root object or its components.
            if (!(go is null))
                go.transform.root.gameObject.keep = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        // prefab: a template outside the running scene; keep: kept through scene loads.
        internal bool prefab, keep;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool template)
        {
            this.name = name;
            prefab = template;
            transform = new Transform();
            Attach(transform);
            if (!template)
                Engine.roots.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool InScene
        {
            get { var root = transform.root.gameObject; return !root.prefab && !root.destroyed; }
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            Engine.Refresh(this);
        }

        public static GameObject Find(string name)
        {
            return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            // As the engine's serializer does, a public string field starts as "" rather than null.
            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (field.FieldType == typeof(string) && field.GetValue(component) == null)
                    field.SetValue(component, "");
            Attach(component);
            Engine.Refresh(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.go = this;
            components.Add(component);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>()
        {
            return Engine.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; !(t is null); t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (!(found is null))
                    return found;
            }
            return default;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                Engine.Refresh(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // Engine bookkeeping: Awake sent, OnEnable sent without a later OnDisable, Start sent.
        [NonSerialized] internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine, frame = Engine.frame };
            Engine.coroutines.Add(coroutine);
            Engine.Advance(coroutine);
            return coroutine;
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, left = time, rate = -1, frame = Engine.frame });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, left = time, rate = repeatRate, frame = Engine.frame });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(t => t.owner == this && t.method == methodName);
        }
    }

    public class Transform : Component
    {
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Transform root { get { return _parent is null ? this : _parent.root; } }

        public Vector3 lossyScale
        {
            get { return _parent is null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }

        // World position = the parent's world position + local position times the parent's scale.
        public Vector3 position
        {
            // Rotation plays no part in either the getter or the setter; in Unity a parent's
            // rotation also turns the child's offset.
            get { return _parent is null ? localPosition : _parent.position + Vector3.Scale(localPosition, _parent.lossyScale); }
            set
            {
                if (_parent is null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 offset = value - _parent.position, scale = _parent.lossyScale;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
            }
        }

        public Transform parent { get { return _parent; } set { SetParent(value); } }

        public void SetParent(Transform newParent)
        {
            var world = position;
            if (_parent is null)
                Engine.roots.Remove(gameObject);
            else
                _parent.children.Remove(this);
            _parent = newParent;
            if (newParent is null)
            {
                if (!gameObject.prefab)
                    Engine.roots.Add(gameObject);
            }
            else
                newParent.children.Add(this);
            position = world;
            Engine.Refresh(gameObject);
        }

        public Transform FindChild(string name)
        {
            // This matches only direct children by their whole name; Unity's Transform.Find also
            // takes a path such as "a/b" down the hierarchy.
            return children.FirstOrDefault(c => c.name == name);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            // relativeTo is ignored, so the move always uses world axes, whereas Unity rotates the
            // translation by the object's rotation for Space.Self.
            position += translation;
        }

        internal void CopyFrom(Transform source, Transform newParent)
        {
            _parent = newParent;
            newParent?.children.Add(this);
            localPosition = source.localPosition;
            localScale = source.localScale;
            rotation = source.rotation;
        }
    }
}
