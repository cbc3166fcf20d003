// Stand-in for Unity's player loop: runs the script messages, coroutines and destruction in Unity's
// order, frame by frame, for a host program (start/) or a test. Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> s_Destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        static bool s_QuitSent;

        /// <summary>Set by Application.Quit; the frame that sees it sends OnApplicationQuit and the loop ends.</summary>
        public static bool IsQuitting { get; internal set; }
        public static bool HasQuit => s_QuitSent;
        /// <summary>Exceptions thrown by scripts and logged, as Unity logs them and goes on.</summary>
        public static int ExceptionCount { get; private set; }

        /// <summary>Runs the loop for the given seconds of game time.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames && !s_QuitSent; i++) Frame();
        }

        /// <summary>One frame of 1/60 s, in Unity's order.</summary>
        public static void Frame()
        {
            if (s_QuitSent) return;
            Time.Advance(FrameTime);
            RunStarts();
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-6f)
            {
                Time.BeginFixed();
                Broadcast("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Time.EndFixed();
            }
            RunStarts();
            Broadcast("Update");
            StepCoroutines();
            Broadcast("LateUpdate");
            RunDestroys();
            Broadcast("OnGUI");
            Input.EndFrame();
            if (IsQuitting) SendQuit();
        }

        static void SendQuit()
        {
            s_QuitSent = true;
            foreach (var go in GameObject.SceneObjects)
                foreach (var c in go.ComponentList.ToArray())
                    if (c is MonoBehaviour mb && !mb.IsDestroyed) Call(mb, "OnApplicationQuit");
        }

        /// <summary>The host: the application goes to the background (true) or comes back (false); the active scripts
        /// get OnApplicationPause, as in Unity.</summary>
        public static void Pause(bool paused)
        {
            foreach (var go in GameObject.SceneObjects)
                foreach (var c in go.ComponentList.ToArray())
                    if (c is MonoBehaviour mb && mb.IsRunning) Call(mb, "OnApplicationPause", paused);
        }

        /// <summary>Tests: destroys the scene and starts time and input afresh.</summary>
        public static void Reset()
        {
            GameObject.ClearScene();
            s_StartQueue.Clear(); s_Coroutines.Clear(); s_Destroys.Clear();
            IsQuitting = false; s_QuitSent = false; ExceptionCount = 0;
            Time.ResetClock();
            Input.Reset();
        }

        // ---- messages ----
        static void Broadcast(string method)
        {
            foreach (var go in GameObject.SceneObjects)
            {
                if (go.IsDestroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.ComponentList.ToArray())
                    if (c is MonoBehaviour mb && mb.IsRunning && mb.m_Started) Call(mb, method);
            }
        }

        static MethodInfo Find(Type type, string name, int args)
        {
            if (s_Methods.TryGetValue((type, name + args), out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == args) { m = mi; break; }
            s_Methods[(type, name + args)] = m;
            return m;
        }

        /// <summary>Calls a script's message by name, logging what it throws. False when it has no such method.</summary>
        internal static bool Call(MonoBehaviour target, string method, object arg = null)
        {
            var m = Find(target.GetType(), method, arg == null ? 0 : 1) ?? Find(target.GetType(), method, arg == null ? 1 : 0);
            if (m == null) return false;
            try
            {
                var ps = m.GetParameters();
                var result = m.Invoke(target, ps.Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine && m.ReturnType == typeof(IEnumerator) && !target.IsDestroyed) StartCoroutine(target, routine);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e, target); }
            return true;
        }

        internal static void LogException(Exception e, Object context = null)
        {
            ExceptionCount++;
            Debug.LogException(e, context);
        }

        internal static void QueueStart(MonoBehaviour mb) { if (!s_StartQueue.Contains(mb)) s_StartQueue.Add(mb); }
        static void RunStarts()
        {
            while (s_StartQueue.Count > 0)
            {
                var batch = s_StartQueue.ToArray();
                s_StartQueue.Clear();
                foreach (var mb in batch)
                {
                    if (mb.m_Started || !mb.IsRunning) continue;
                    mb.m_Started = true;
                    Call(mb, "Start");
                }
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        static bool Ready(Coroutine co)
        {
            switch (co.Waiting)
            {
                case AsyncOperation op: return op.isDone;
                case Coroutine child: return child.Done;
                default: return true;
            }
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.Routine.MoveNext(); }
            catch (Exception e) { LogException(e, co.Owner); more = false; }
            if (!more) { co.Done = true; return; }
            var y = co.Routine.Current;
            co.Waiting = y is IEnumerator nested ? StartCoroutine(co.Owner, nested) : y;
        }

        static void StepCoroutines()
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.Done) continue;
                if (co.Owner.IsDestroyed) { co.Done = true; continue; }
                if (Ready(co)) Advance(co);
            }
            s_Coroutines.RemoveAll(c => c.Done);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in s_Coroutines)
                if (co.Owner == (object)owner) co.Done = true;
        }

        // ---- destruction at the end of the frame ----
        internal static void ScheduleDestroy(Object obj, float at) => s_Destroys.Add((obj, at));
        static void RunDestroys()
        {
            var due = s_Destroys.FindAll(d => d.at <= Time.time + 1e-5f);
            s_Destroys.RemoveAll(d => d.at <= Time.time + 1e-5f);
            foreach (var d in due) if (!d.obj.IsDestroyed) d.obj.DestroyNow();
        }
    }
}
