/*
 * Extension that lets any MonoBehaviour start a timer by forwarding every argument to
 * Timer.Register, passing the behaviour itself last.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public static class TimerExtensions
{
    public static Timer AttachTimer(this MonoBehaviour behaviour, float duration, Action onComplete, Action<float> onUpdate = null, bool isLooped = false, bool useRealTime = false)
    {
        return Timer.Register(duration, onComplete, onUpdate, isLooped, useRealTime, behaviour);
    }
}
