// Stand-in for DOTween (DG.Tweening): the tween types the game uses (Tween, Tweener, Sequence), their
// callbacks and enums. Tweens are advanced by DOTweenComponent on the engine loop (see DOTween.cs).
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    /// <summary>
    /// A tween: a delay, then `loops` cycles of `duration` seconds. Position is the time played after
    /// the delay, from 0 to duration * loops (infinite when loops is -1).
    /// </summary>
    public abstract class Tween
    {
        public TweenCallback onComplete;
        public object target;

        internal float delay;
        internal float elapsedDelay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType;
        internal bool autoKill = true;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool isKilled;
        internal bool isSequenced;
        internal bool startupDone;
        internal float position;
        internal int createdFrame;

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        /// <summary>Captures the start values (on the first update after the delay).</summary>
        protected virtual void Startup() { }

        /// <summary>Sets the target at a time within one cycle (0..duration).</summary>
        protected abstract void Render(float cycleTime, bool backwards);

        /// <summary>True while the tween is playing (its delay included), false once completed, paused or killed.</summary>
        public bool IsPlaying()
        {
            return isPlaying && !isKilled && !isComplete;
        }

        public void Kill(bool complete = false)
        {
            if (isKilled) return;
            if (complete && !isComplete && loops >= 0)
            {
                if (!startupDone) elapsedDelay = delay;
                GoTo(FullDuration);
            }
            isKilled = true;
            isPlaying = false;
            OnKilled();
        }

        internal virtual void OnKilled() { }

        /// <summary>Plays the tween again from its start, delay included.</summary>
        public void Restart()
        {
            if (isKilled) return;
            Rewind();
            elapsedDelay = 0;
            isComplete = false;
            isPlaying = true;
        }

        internal virtual void Rewind()
        {
            if (startupDone) Render(0f, false);
            position = 0;
        }

        /// <summary>Advances a tween that runs on its own (not inside a sequence) by dt seconds.</summary>
        internal void Advance(float dt)
        {
            if (!isPlaying || isComplete || isKilled) return;
            if (elapsedDelay < delay)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
                elapsedDelay = delay;
            }
            GoTo(position + dt);
        }

        /// <summary>Moves to a position, renders the target and completes the tween at its end.</summary>
        internal void GoTo(float pos)
        {
            if (!startupDone)
            {
                startupDone = true;
                Startup();
            }
            float full = FullDuration;
            bool done = pos >= full;
            if (done) pos = full;
            if (pos < 0) pos = 0;
            position = pos;

            int cycle;
            float cycleTime;
            if (duration <= 0f)
            {
                cycle = loops > 0 ? loops - 1 : 0;
                cycleTime = 0f;
            }
            else if (done)
            {
                cycle = loops - 1;
                cycleTime = duration;
            }
            else
            {
                cycle = (int)Math.Floor(pos / duration);
                cycleTime = pos - cycle * duration;
            }
            bool backwards = loopType == LoopType.Yoyo && cycle % 2 == 1;
            Render(cycleTime, backwards);

            if (done)
            {
                isComplete = true;
                isPlaying = false;
                DOTween.InvokeCallback(onComplete);
                if (autoKill && !isSequenced) Kill();
            }
        }

        /// <summary>The eased fraction (0..1, beyond for Back and Elastic) at a time within one cycle.</summary>
        internal float Eased(float cycleTime, bool backwards)
        {
            float t = duration <= 0f ? 1f : cycleTime / duration;
            if (backwards) t = 1f - t;
            return EaseFunctions.Evaluate(easeType, t);
        }
    }

    /// <summary>A tween that drives one value from its start value to an end value.</summary>
    public abstract class Tweener : Tween
    {
        internal Tweener()
        {
            easeType = DOTween.defaultEaseType;
        }
    }

    /// <summary>Tweens a value of type T through a getter and setter, interpolating with lerp.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly T endValue;
        readonly Func<T, T, float, T> lerp;
        T startValue;

        internal ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        protected override void Startup()
        {
            startValue = getter();
        }

        protected override void Render(float cycleTime, bool backwards)
        {
            if (target is UnityEngine.Object o && o == null) return;
            setter(lerp(startValue, endValue, Eased(cycleTime, backwards)));
        }
    }

    /// <summary>
    /// A shake: the value visits a path of random offsets around its start value (vibrato points a
    /// second, each turning back from the last by up to `randomness` degrees, shrinking to zero when
    /// fadeOut is set) and ends back at the start value.
    /// </summary>
    internal sealed class ShakeTweener : Tweener
    {
        readonly DOGetter<Vector3> getter;
        readonly DOSetter<Vector3> setter;
        readonly Vector3 strength;
        readonly int vibrato;
        readonly float randomness;
        readonly bool fadeOut;
        readonly bool snapping;
        Vector3 startValue;
        Vector3[] points;

        internal ShakeTweener(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, Vector3 strength,
            int vibrato, float randomness, bool snapping, bool fadeOut)
        {
            this.getter = getter;
            this.setter = setter;
            this.duration = duration;
            this.strength = strength;
            this.vibrato = vibrato;
            this.randomness = randomness;
            this.snapping = snapping;
            this.fadeOut = fadeOut;
            easeType = Ease.Linear;
        }

        protected override void Startup()
        {
            startValue = getter();
            int count = Math.Max(2, (int)(vibrato * duration));
            points = new Vector3[count + 1];
            points[0] = Vector3.zero;
            Vector3 dir = RandomDirection();
            for (int i = 1; i < count; i++)
            {
                if (i > 1)
                {
                    // Turn back from the last direction, deviating by up to `randomness` degrees.
                    Vector3 back = -dir;
                    float angle = UnityEngine.Random.Range(-randomness, randomness);
                    Vector3 axis = Vector3.Cross(back, RandomDirection());
                    if (axis.sqrMagnitude < 1e-6f) axis = Vector3.forward;
                    dir = (Quaternion.AngleAxis(angle, axis.normalized) * back).normalized;
                }
                float fade = fadeOut ? 1f - (float)(i - 1) / (count - 1) : 1f;
                points[i] = Vector3.Scale(dir, strength) * fade;
            }
            points[count] = Vector3.zero;
        }

        static Vector3 RandomDirection()
        {
            for (int tries = 0; tries < 16; tries++)
            {
                var v = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
                if (v.sqrMagnitude > 1e-4f) return v.normalized;
            }
            return Vector3.right;
        }

        protected override void Render(float cycleTime, bool backwards)
        {
            if (target is UnityEngine.Object o && o == null) return;
            float t = Mathf.Clamp01(Eased(cycleTime, backwards));
            int segments = points.Length - 1;
            float f = t * segments;
            int k = Math.Min((int)f, segments - 1);
            Vector3 offset = Vector3.LerpUnclamped(points[k], points[k + 1], f - k);
            Vector3 value = startValue + offset;
            if (snapping) value = new Vector3((float)Math.Round(value.x), (float)Math.Round(value.y), (float)Math.Round(value.z));
            setter(value);
        }
    }

    /// <summary>
    /// A sequence: nested tweens placed on a timeline (Append at the end, Insert at a time). A nested
    /// tween takes its start values when the sequence first reaches it; its own delay is part of its place.
    /// </summary>
    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            public Tween tween;
            public float start;
            public float end;
        }

        readonly List<Item> items = new List<Item>();

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            if (t == null || t.isSequenced || t.isKilled) return this;
            DOTween.RemoveActive(t);
            t.isSequenced = true;
            t.autoKill = false;
            if (t.loops < 0) t.loops = 1;
            float start = atPosition + t.delay;
            t.delay = 0;
            t.elapsedDelay = 0;
            var item = new Item { tween = t, start = start, end = start + t.FullDuration };
            items.Add(item);
            if (item.end > duration) duration = item.end;
            return this;
        }

        protected override void Render(float cycleTime, bool backwards)
        {
            float time = duration <= 0f ? 0f : Eased(cycleTime, backwards) * duration;
            foreach (var item in items)
            {
                var t = item.tween;
                if (t.isKilled) continue;
                if (time >= item.start)
                {
                    if (t.isComplete && time >= item.end) continue;
                    t.isComplete = false;
                    t.GoTo(time - item.start);
                }
                else if (t.startupDone && t.position > 0 && t.FullDuration > 0)
                {
                    // Going back before a nested tween's place (yoyo or restart): set it to its start.
                    t.isComplete = false;
                    t.GoTo(0f);
                    t.isComplete = false;
                }
            }
        }

        internal override void Rewind()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                var t = items[i].tween;
                if (t.isKilled) continue;
                t.Rewind();
                t.isComplete = false;
            }
            position = 0;
        }

        internal override void OnKilled()
        {
            foreach (var item in items) item.tween.Kill();
        }
    }
}
