// Stand-in for DOTween's static entry point (DG.Tweening.DOTween) and its hidden updater object: every
// playing tween is advanced by Time.deltaTime from the Update of DOTweenComponent on a "[DOTween]" object.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;

        static readonly List<Tween> s_Active = new List<Tween>();
        static DOTweenComponent s_Runner;
        static bool s_Updating;
        static List<Exception> s_Errors;

        /// <summary>An empty sequence, playing; Append and Insert place tweens in it.</summary>
        public static Sequence Sequence()
        {
            var s = new Sequence();
            Add(s);
            return s;
        }

        /// <summary>A virtual tween: calls setter with the value going from startValue to endValue.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            var t = new ValueTweener<float>(() => startValue, setter, endValue, duration, Mathf.LerpUnclamped);
            Add(t);
            return t;
        }

        /// <summary>Shakes a Vector3 around the value the getter gives when the shake starts.</summary>
        public static Tweener Shake(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, Vector3 strength,
            int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            var t = new ShakeTweener(getter, setter, duration, strength, vibrato, randomness, false, fadeOut);
            Add(t);
            return t;
        }

        // ---- the tween list, run by DOTweenComponent ----

        internal static void Add(Tween t)
        {
            EnsureRunner();
            t.createdFrame = Time.frameCount;
            s_Active.Add(t);
        }

        internal static void RemoveActive(Tween t)
        {
            s_Active.Remove(t);
        }

        /// <summary>Kills the tweens (not nested in a sequence) whose target is the given object.</summary>
        internal static int KillByTarget(object target, bool complete)
        {
            int count = 0;
            foreach (var t in s_Active.ToArray())
            {
                if (t.isKilled || !ReferenceEquals(t.target, target)) continue;
                t.Kill(complete);
                count++;
            }
            s_Active.RemoveAll(t => t.isKilled);
            return count;
        }

        static void EnsureRunner()
        {
            if (s_Runner != null) return;
            // A missing or destroyed updater means the scene was cleared: its tweens went with it.
            s_Active.Clear();
            var go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            s_Runner = go.AddComponent<DOTweenComponent>();
        }

        internal static void InvokeCallback(TweenCallback callback)
        {
            if (callback == null) return;
            if (!s_Updating)
            {
                callback();
                return;
            }
            try { callback(); }
            catch (Exception e) { Report(e); }
        }

        static void Report(Exception e)
        {
            if (s_Errors == null) s_Errors = new List<Exception>();
            s_Errors.Add(e);
        }

        internal static void Update(DOTweenComponent runner, float deltaTime)
        {
            if (runner != s_Runner) return;
            s_Updating = true;
            s_Errors = null;
            try
            {
                foreach (var t in s_Active.ToArray())
                {
                    if (t.isKilled || t.createdFrame == Time.frameCount) continue;
                    if (t.target is UnityEngine.Object o && o == null)
                    {
                        // The target was destroyed: the tween stops without completing.
                        t.Kill();
                        continue;
                    }
                    try { t.Advance(deltaTime); }
                    catch (Exception e)
                    {
                        Report(e);
                        t.Kill();
                    }
                }
                s_Active.RemoveAll(t => t.isKilled);
            }
            finally
            {
                s_Updating = false;
            }
            if (s_Errors != null)
            {
                // The first error goes to the engine (logged and counted as a script error); the others are logged.
                var errors = s_Errors;
                s_Errors = null;
                for (int i = 1; i < errors.Count; i++) Debug.LogException(errors[i]);
                ExceptionDispatchInfo.Capture(errors[0]).Throw();
            }
        }
    }

    /// <summary>The hidden updater: advances the playing tweens every frame.</summary>
    public sealed class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(this, Time.deltaTime);
        }
    }
}
