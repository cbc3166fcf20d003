// Stand-in for the UnityTimer plug-in (global class Timer): timers registered with Timer.Register run on the
// engine loop from the Update of a hidden manager object, calling onUpdate with the seconds elapsed and
// onComplete when the duration has passed (again and again when looped). A timer with an owner is cancelled
// once the owner is destroyed.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class Timer
{
    public float duration { get; private set; }
    public bool isLooped { get; set; }
    public bool isCompleted { get; private set; }
    public bool usesRealTime { get; private set; }
    public bool isCancelled { get; private set; }

    /// <summary>Completed, cancelled, or its owner destroyed: it will not run again.</summary>
    public bool isDone
    {
        get { return isCompleted || isCancelled || IsOwnerDestroyed; }
    }

    readonly Action _onComplete;
    readonly Action<float> _onUpdate;
    readonly MonoBehaviour _autoDestroyOwner;
    readonly bool _hasAutoDestroyOwner;
    float _startTime;

    static TimerManager s_Manager;

    Timer(float duration, Action onComplete, Action<float> onUpdate, bool isLooped, bool usesRealTime, MonoBehaviour autoDestroyOwner)
    {
        this.duration = duration;
        _onComplete = onComplete;
        _onUpdate = onUpdate;
        this.isLooped = isLooped;
        this.usesRealTime = usesRealTime;
        _autoDestroyOwner = autoDestroyOwner;
        _hasAutoDestroyOwner = !ReferenceEquals(autoDestroyOwner, null);
        _startTime = WorldTime;
    }

    /// <summary>
    /// Starts a timer of duration seconds (game time, or real time when useRealTime): onUpdate gets the
    /// seconds elapsed each frame, onComplete runs once the duration has passed.
    /// </summary>
    public static Timer Register(float duration, Action onComplete, Action<float> onUpdate = null,
        bool isLooped = false, bool useRealTime = false, MonoBehaviour autoDestroyOwner = null)
    {
        if (s_Manager == null)
        {
            // No manager, or the scene holding it was cleared (its timers went with it).
            var go = new GameObject("TimerManager");
            UnityEngine.Object.DontDestroyOnLoad(go);
            s_Manager = go.AddComponent<TimerManager>();
        }
        var timer = new Timer(duration, onComplete, onUpdate, isLooped, useRealTime, autoDestroyOwner);
        s_Manager.RegisterTimer(timer);
        return timer;
    }

    public void Cancel()
    {
        if (isDone) return;
        isCancelled = true;
    }

    bool IsOwnerDestroyed
    {
        get { return _hasAutoDestroyOwner && _autoDestroyOwner == null; }
    }

    float WorldTime
    {
        get { return usesRealTime ? Time.realtimeSinceStartup : Time.time; }
    }

    float FireTime
    {
        get { return _startTime + duration; }
    }

    float TimeElapsed
    {
        get { return isCompleted || WorldTime >= FireTime ? duration : WorldTime - _startTime; }
    }

    void Update()
    {
        if (isDone) return;
        if (_onUpdate != null) _onUpdate(TimeElapsed);
        if (isDone) return;
        if (WorldTime >= FireTime)
        {
            if (isLooped) _startTime = WorldTime;
            else isCompleted = true;
            if (_onComplete != null) _onComplete();
        }
    }

    /// <summary>The hidden manager: timers registered during a frame start updating the next frame.</summary>
    public sealed class TimerManager : MonoBehaviour
    {
        readonly List<Timer> _timers = new List<Timer>();
        readonly List<Timer> _timersToAdd = new List<Timer>();

        internal void RegisterTimer(Timer timer)
        {
            _timersToAdd.Add(timer);
        }

        void Update()
        {
            _timers.AddRange(_timersToAdd);
            _timersToAdd.Clear();
            Exception first = null;
            foreach (var timer in _timers)
            {
                try { timer.Update(); }
                catch (Exception e)
                {
                    // One failing callback does not stop the other timers; the first error goes to the engine.
                    if (first == null) first = e;
                    else Debug.LogException(e);
                }
            }
            _timers.RemoveAll(t => t.isDone);
            if (first != null) ExceptionDispatchInfo.Capture(first).Throw();
        }
    }
}
