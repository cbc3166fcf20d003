// Stand-in for Unity's Component, Behaviour and MonoBehaviour: the script messages and coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
    public partial class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.transform;
        public override string name { get => m_GameObject != null ? m_GameObject.name : base.name; set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; } }

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();

        /// <summary>Engine hook: the component now belongs to a scene object.</summary>
        internal virtual void OnAttached() { }
        /// <summary>Engine hook: the component is being destroyed.</summary>
        internal virtual void OnDetached() { }

        internal override void DestroyNow()
        {
            if (IsDestroyed || this is Transform) return;
            if (this is MonoBehaviour mb) mb.OnBecameInactive();
            DestroyComponent();
        }
        internal void DestroyComponent()
        {
            if (IsDestroyed) return;
            if (this is MonoBehaviour mb) mb.OnDestroyed();
            OnDetached();
            IsDestroyed = true;
            m_GameObject?.ComponentList.Remove(this);
        }
    }

    public partial class Behaviour : Component
    {
        bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && !IsDestroyed && gameObject != null && gameObject.activeInHierarchy)
                {
                    if (value) mb.OnBecameActive(); else mb.OnBecameInactive();
                }
            }
        }
        public bool isActiveAndEnabled => m_Enabled && gameObject != null && gameObject.activeInHierarchy;
    }

    public partial class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Awoken, m_Started, m_OnEnableCalled;

        /// <summary>Awake (once) and OnEnable when the object becomes active or the script enabled.</summary>
        internal void OnBecameActive()
        {
            if (!m_Awoken)
            {
                m_Awoken = true;
                Engine.Call(this, "Awake");
                if (IsDestroyed || !gameObject.activeInHierarchy) return;
            }
            if (enabled && !m_OnEnableCalled)
            {
                m_OnEnableCalled = true;
                Engine.Call(this, "OnEnable");
                if (!m_Started) Engine.QueueStart(this);
            }
        }
        internal void OnBecameInactive()
        {
            if (m_OnEnableCalled)
            {
                m_OnEnableCalled = false;
                Engine.Call(this, "OnDisable");
            }
            if (gameObject == null || !gameObject.activeInHierarchy) Engine.StopCoroutines(this);
        }
        internal void OnDestroyed()
        {
            if (m_OnEnableCalled) { m_OnEnableCalled = false; Engine.Call(this, "OnDisable"); }
            if (m_Awoken) Engine.Call(this, "OnDestroy");
            Engine.StopCoroutines(this);
        }
        /// <summary>Whether Update and the other per-frame messages reach this script now.</summary>
        internal bool IsRunning => !IsDestroyed && m_OnEnableCalled && enabled && gameObject.activeInHierarchy;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            return Engine.StartCoroutine(this, routine);
        }
    }

    // ---- yield instructions ----
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { }
    public partial class AsyncOperation : YieldInstruction
    {
        bool m_Done;
        public bool isDone
        {
            get => m_Done;
            set { if (m_Done == value) return; m_Done = value; if (value) completed?.Invoke(this); }
        }
        public event Action<AsyncOperation> completed;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Routine;
        internal bool Done;
        internal object Waiting;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { Owner = owner; Routine = routine; }
    }
}
