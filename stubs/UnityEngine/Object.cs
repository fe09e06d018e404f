// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and ScriptableObject. Plain C# objects; Host (Host.cs) runs their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        string m_Name;
        internal bool destroyed;

        public virtual string name { get => m_Name; set => m_Name = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, true, position, rotation);

        /// <summary>Deferred to the end of the frame inside a frame, at once outside one.</summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            if (Host.inFrame) Host.destroyQueue.Add(obj);
            else Host.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        internal virtual Object CopyAsset() => (Object)MemberwiseClone();

        static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation = default)
        {
            var sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null) return original.CopyAsset();
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = CloneTree(sourceGo, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            copy.name = sourceGo.name + "(Clone)";
            if (parent != null) copy.transform.Attach(parent);
            if (placed) { copy.transform.position = position; copy.transform.eulerAngles = rotation.eulerAngles; }
            if (Host.inFrame) Host.Refresh(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.active = source.active;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.eulerAngles = source.transform.eulerAngles;
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var added = (Component)Activator.CreateInstance(c.GetType(), true);
                added.gameObject = go;
                go.components.Add(added);
                map[c] = added;
            }
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, map).transform.Attach(go.transform);
            return go;
        }

        /// <summary>Copies the serialized fields (public or [SerializeField]), pointing references into the copy.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly)
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
#pragma warning restore CS0660, CS0661

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, prefab, keepOnLoad;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Host.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            if (Host.inFrame) Host.Refresh(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy && !prefab) return default;
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        public bool CompareTag(string t) => tag == t;

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public bool CompareTag(string t) => gameObject.CompareTag(t);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; Host.Refresh(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Runs the routine at once up to its first yield, then on in the frame loop.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(routine);
            coroutines.Add(co);
            co.Step();
            return co;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    public class Transform : Component
    {
        Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Vector3 position
        {
            // World position is the parent's position plus localPosition, ignoring parent rotation
            // and scale, unlike Unity, which applies both.
            get => m_Parent == null ? localPosition : m_Parent.position + localPosition;
            set => localPosition = m_Parent == null ? value : value - m_Parent.position;
        }

        /// <summary>
        /// Always (0, 0, 1) whatever the rotation, unlike Unity, where forward turns with the
        /// transform.
        /// </summary>
        public Vector3 forward => new Vector3(0, 0, 1);
        public Transform root => m_Parent == null ? this : m_Parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Transform parent { get => m_Parent; set => SetParent(value); }

        /// <summary>Keeps the world position, as Unity's default does.</summary>
        public void SetParent(Transform p)
        {
            var world = position;
            Attach(p);
            position = world;
            Host.Refresh(gameObject);
        }

        internal void Attach(Transform p)
        {
            m_Parent?.children.Remove(this);
            m_Parent = p;
            p?.children.Add(this);
        }

        /// <summary>
        /// Both overloads only add to the Euler angles; the second scales the axis by the angle.
        /// Unity composes a real rotation in local space.
        /// </summary>
        public void Rotate(float x, float y, float z) => eulerAngles += new Vector3(x, y, z);
        public void Rotate(Vector3 axis, float angle) => eulerAngles += axis * angle;
    }

    public sealed class Coroutine
    {
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingFor;
        float waitStart;
        internal bool done;
        internal int frame;

        internal Coroutine(IEnumerator routine) { stack.Push(routine); }

        bool Ready()
        {
            switch (waitingFor)
            {
                case WaitForSeconds w: return Time.time - waitStart >= w.seconds - 0.0001f;
                case WaitUntil u: return u.predicate();
                default: return true;
            }
        }

        /// <summary>Resumes the routine if what it waits for has come.</summary>
        internal void Step()
        {
            if (done || !Ready()) return;
            frame = Host.frameCount;
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
                waitingFor = top.Current;
                waitStart = Time.time;
                return;
            }
            done = true;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }
}
