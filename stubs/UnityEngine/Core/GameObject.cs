// Stand-in for UnityEngine.GameObject: components, activation with the script messages, Find and the scene list.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed partial class GameObject : Object
    {
        static readonly List<GameObject> s_Scene = new List<GameObject>();
        [NonSerialized] internal readonly List<Component> ComponentList = new List<Component>();
        [NonSerialized] internal bool IsAsset;
        [NonSerialized] bool m_InScene;
        bool m_Active = true;
        Transform m_Transform;

        public string tag = "Untagged";
        public int layer;

        /// <summary>Every live object of the scene (not prefab assets).</summary>
        internal static IEnumerable<GameObject> SceneObjects => s_Scene.ToArray();

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false)
        {
            AttachTransform(new Transform());
            m_InScene = true;
            s_Scene.Add(this);
        }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }
        /// <summary>A bare object with no transform, outside the scene (for clones and prefab templates).</summary>
        internal GameObject(string name, bool bare) { this.name = name; }

        internal void AttachTransform(Transform tr)
        {
            if (m_Transform != null)
            {
                ComponentList.Remove(m_Transform);
                tr.TakeHierarchyFrom(m_Transform);
            }
            m_Transform = tr;
            tr.m_GameObject = this;
            ComponentList.Insert(0, tr);
        }
        internal void AttachComponent(Component c)
        {
            c.m_GameObject = this;
            ComponentList.Add(c);
        }
        internal void SetActiveFlag(bool value) => m_Active = value;

        /// <summary>Puts this hierarchy in the scene list (clones and prefab instances).</summary>
        internal void RegisterHierarchy()
        {
            if (!m_InScene) { m_InScene = true; s_Scene.Add(this); }
            IsAsset = false;
            foreach (Transform child in transform) child.gameObject.RegisterHierarchy();
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && !IsDestroyed && !IsAsset && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            bool was = activeInHierarchy;
            m_Active = value;
            if (!was && activeInHierarchy) ActivateHierarchy();
            else if (was && !activeInHierarchy) DeactivateHierarchy();
        }

        /// <summary>Awake and OnEnable for every script that has just become active in the hierarchy.</summary>
        internal void ActivateHierarchy()
        {
            if (!activeInHierarchy) return;
            foreach (var c in ComponentList.ToArray())
                if (c is MonoBehaviour mb && !mb.IsDestroyed) mb.OnBecameActive();
                else if (c is ParticleSystem ps && ps.playOnAwake) ps.Play(false);
            foreach (Transform child in transform.ChildArray()) child.gameObject.ActivateHierarchy();
        }
        internal void DeactivateHierarchy()
        {
            foreach (var c in ComponentList.ToArray())
                if (c is MonoBehaviour mb) mb.OnBecameInactive();
            foreach (Transform child in transform.ChildArray())
                if (child.gameObject.m_Active) child.gameObject.DeactivateHierarchy();
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transform;
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(m_Transform)) return m_Transform;
                var tr = (Transform)Activator.CreateInstance(type, true);
                AttachTransform(tr);
                return tr;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            AttachComponent(c);
            if (m_InScene && !IsAsset)
            {
                c.OnAttached();
                if (activeInHierarchy && c is MonoBehaviour mb) mb.OnBecameActive();
            }
            return c;
        }

        public T GetComponent<T>() { foreach (var c in ComponentList) if (c is T t && !c.IsDestroyed) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in ComponentList) if (type.IsInstanceOfType(c) && !c.IsDestroyed) return c; return null; }
        public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in ComponentList) if (c is T t && !c.IsDestroyed) l.Add(t); return l.ToArray(); }
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var l = new List<Component>();
            Collect(type, includeInactive, l);
            return l.ToArray();
        }
        void Collect(Type type, bool includeInactive, List<Component> l)
        {
            if (!includeInactive && !m_Active) return;
            foreach (var c in ComponentList) if (type.IsInstanceOfType(c) && !c.IsDestroyed) l.Add(c);
            foreach (Transform child in transform) child.gameObject.Collect(type, includeInactive, l);
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in ComponentList.ToArray())
                if (c is MonoBehaviour mb && !mb.IsDestroyed)
                    received |= Engine.Call(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            var parts = name.Trim('/').Split('/');
            foreach (var go in s_Scene)
            {
                if (go.IsDestroyed || !go.activeInHierarchy) continue;
                if (parts.Length == 1) { if (go.name == name) return go; continue; }
                if (go.name != parts[0] || go.transform.parent != null) continue;
                var t = go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        internal override void DestroyNow()
        {
            if (IsDestroyed) return;
            if (activeInHierarchy) DeactivateHierarchy();
            DestroyTree();
            if (transform.parent != null) transform.SetParentNoNotify(null, false);
        }
        void DestroyTree()
        {
            foreach (Transform child in transform.ChildArray()) child.gameObject.DestroyTree();
            foreach (var c in ComponentList.ToArray()) c.DestroyComponent();
            IsDestroyed = true;
            s_Scene.Remove(this);
            m_InScene = false;
        }

        /// <summary>Tests: empties the scene.</summary>
        internal static void ClearScene()
        {
            foreach (var go in s_Scene.ToArray()) if (!go.IsDestroyed && go.transform.parent == null) go.DestroyNow();
            s_Scene.Clear();
        }
    }
}
