// Stand-in for the UnityMainThreadDispatcher plug-in: a queue of actions, filled from any thread, that a
// MonoBehaviour on a hidden GameObject runs in order on the loop, in its Update.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnityMainThreadDispatcher : MonoBehaviour
{
    static UnityMainThreadDispatcher s_Instance;

    [NonSerialized]
    readonly Queue<Action> m_Queue = new Queue<Action>();

    /// <summary>The dispatcher, made on first use (and again after the scene was cleared).</summary>
    public static UnityMainThreadDispatcher Instance()
    {
        if (s_Instance == null)
        {
            var go = new GameObject("UnityMainThreadDispatcher");
            s_Instance = go.AddComponent<UnityMainThreadDispatcher>();
            DontDestroyOnLoad(go);
        }
        return s_Instance;
    }

    /// <summary>Runs the action on the main thread in the next Update of the dispatcher.</summary>
    public void Enqueue(Action action)
    {
        lock (m_Queue)
        {
            m_Queue.Enqueue(action);
        }
    }

    void Awake()
    {
        if (s_Instance == null) s_Instance = this;
    }

    void Update()
    {
        // Runs what was queued before this frame's turn; an action that throws is logged by the loop and
        // the ones after it run next frame.
        int count;
        lock (m_Queue) count = m_Queue.Count;
        for (int i = 0; i < count; i++)
        {
            Action action;
            lock (m_Queue)
            {
                if (m_Queue.Count == 0) return;
                action = m_Queue.Dequeue();
            }
            action();
        }
    }

    void OnDestroy()
    {
        if (s_Instance == this) s_Instance = null;
    }
}
