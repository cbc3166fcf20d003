// Stand-in for Unity's Component, Behaviour and MonoBehaviour: the script messages, coroutines and Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
    public partial class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.transform;
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        public override string name { get => m_GameObject != null ? m_GameObject.name : base.name; set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; } }
        public bool CompareTag(string t) => m_GameObject.tag == t;

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public Component GetComponent(string type) => m_GameObject.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => m_GameObject.TryGetComponent(out component);
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => m_GameObject.GetComponentsInParent<T>(includeInactive);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_GameObject.SendMessage(methodName, value, options);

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
        public bool useGUILayout { get; set; } = true;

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
            if (gameObject == null || !gameObject.activeInHierarchy) Engine.StopCoroutines(this, null);
        }
        internal void OnDestroyed()
        {
            if (m_OnEnableCalled) { m_OnEnableCalled = false; Engine.Call(this, "OnDisable"); }
            if (m_Awoken) Engine.Call(this, "OnDestroy");
            Engine.StopCoroutines(this, null);
            Engine.CancelInvokes(this, null);
        }
        /// <summary>Whether Update and the other per-frame messages reach this script now.</summary>
        internal bool IsRunning => !IsDestroyed && m_OnEnableCalled && enabled && gameObject.activeInHierarchy;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            return Engine.StartCoroutine(this, routine);
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)GetType().GetMethod(methodName,
            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).Invoke(this, null));
        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(this, routine);
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this, null);

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.CancelInvokes(this, null);
        public void CancelInvoke(string methodName) => Engine.CancelInvokes(this, methodName);
        public bool IsInvoking(string methodName) => Engine.IsInvoking(this, methodName);
        public bool IsInvoking() => Engine.IsInvoking(this, null);

        public static void print(object message) => Debug.Log(message);
    }

    // ---- yield instructions ----
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float m_Until;
        public WaitForSecondsRealtime(float time) { m_Until = Time.unscaledTime + time; }
        public override bool keepWaiting => Time.unscaledTime < m_Until;
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => m_Predicate();
    }
    public partial class AsyncOperation : YieldInstruction
    {
        bool m_Done;
        public bool isDone
        {
            get => m_Done;
            set { if (m_Done == value) return; m_Done = value; if (value) completed?.Invoke(this); }
        }
        public float progress => m_Done ? 1f : 0f;
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Routine;
        internal bool Done;
        internal object Waiting;
        internal float ResumeAt;
        internal int Phase; // 0 after Update, 1 fixed step, 2 end of frame
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { Owner = owner; Routine = routine; }
    }
}
