// Stand-in for Unity's UnityEngine.Events: the UnityAction delegates and UnityEvent (runtime listeners only,
// no persistent calls). As in Unity the event itself is serialised with its owner, but the listeners added
// by script are runtime state and are not copied by Instantiate.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>The listener list shared by every UnityEvent arity.</summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] List<Delegate> m_Calls;

        List<Delegate> Calls => m_Calls ?? (m_Calls = new List<Delegate>());

        internal void AddCall(Delegate call)
        {
            if (call == null) throw new ArgumentNullException(nameof(call));
            Calls.Add(call);
        }

        /// <summary>Listeners added or removed while the event runs take effect from the next Invoke.</summary>
        internal Delegate[] Snapshot() => Calls.ToArray();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public UnityEvent() { }
        public void AddListener(UnityAction call) => AddCall(call);
        public void Invoke()
        {
            foreach (var d in Snapshot()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public UnityEvent() { }
        public void Invoke(T0 arg0)
        {
            foreach (var d in Snapshot()) ((UnityAction<T0>)d)(arg0);
        }
    }
}
