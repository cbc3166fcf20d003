// Stand-in for Unity's Physics: gravity and the fixed step that moves the bodies, tests the colliders' world
// boxes for overlap and sends OnTriggerEnter / OnCollisionEnter on each new contact (the engine loop calls
// Simulate after FixedUpdate).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        /// <summary>Pairs of colliders in contact, entered once until they separate (keys of instance ids).</summary>
        static readonly HashSet<long> s_Touching = new HashSet<long>();
        static readonly List<Shape> s_Shapes = new List<Shape>();
        static readonly HashSet<int> s_LiveIds = new HashSet<int>();
        static readonly List<(Shape a, Shape b)> s_Enters = new List<(Shape, Shape)>();
        static readonly List<(Shape a, Shape b)> s_Resting = new List<(Shape, Shape)>();

        /// <summary>A collider placed in the world for this step.</summary>
        sealed class Shape
        {
            public Collider Collider;
            public Rigidbody Body;
            public bool Active;
            public Vector3 Center, A0, A1, A2, Min, Max;

            public void Place()
            {
                Collider.WorldBox(out Center, out A0, out A1, out A2);
                var e = new Vector3(
                    Math.Abs(A0.x) + Math.Abs(A1.x) + Math.Abs(A2.x),
                    Math.Abs(A0.y) + Math.Abs(A1.y) + Math.Abs(A2.y),
                    Math.Abs(A0.z) + Math.Abs(A1.z) + Math.Abs(A2.z));
                Min = Center - e;
                Max = Center + e;
            }
        }

        /// <summary>
        /// One fixed step. Bodies move by their velocity (gravity added when useGravity) or to their MovePosition
        /// target; then every collider of a body that moves (a free, non-kinematic body, or one whose position
        /// changed since the last step) is tested against the other enabled colliders of active objects. A new
        /// overlap sends OnTriggerEnter when either collider is a trigger, else OnCollisionEnter, to the objects of
        /// both colliders (and to their bodies' objects), the trigger messages first. A solid contact puts the
        /// moving body back along the step to where it touches and stops it; it stays stopped there while it
        /// keeps pressing on the solid.
        /// </summary>
        internal static void Simulate(float dt)
        {
            var bodies = Rigidbody.s_All.ToArray();
            foreach (var rb in bodies)
            {
                rb.m_ActiveThisStep = false;
                if (!rb.IsLive) continue;
                rb.Integrate(dt);
                rb.m_ActiveThisStep = rb.IsFree || rb.transform.position != rb.m_LastStepEnd;
            }

            s_Shapes.Clear();
            s_LiveIds.Clear();
            bool anyActive = false;
            foreach (var c in Collider.s_All)
            {
                if (!c.IsLive) continue;
                var body = c.attachedRigidbody;
                var shape = new Shape { Collider = c, Body = body, Active = body != null && body.m_ActiveThisStep };
                anyActive |= shape.Active;
                s_Shapes.Add(shape);
                s_LiveIds.Add(c.GetInstanceID());
            }
            // A disabled, inactive or destroyed collider has left its contacts.
            s_Touching.RemoveWhere(k => !s_LiveIds.Contains((int)(k >> 32)) || !s_LiveIds.Contains((int)(k & 0xffffffff)));

            if (anyActive)
            {
                foreach (var s in s_Shapes) s.Place();
                s_Enters.Clear();
                s_Resting.Clear();
                for (int i = 0; i < s_Shapes.Count; i++)
                {
                    var a = s_Shapes[i];
                    if (!a.Active) continue;
                    for (int j = 0; j < s_Shapes.Count; j++)
                    {
                        var b = s_Shapes[j];
                        if (j == i || (b.Active && j < i)) continue;
                        // Colliders of one body never touch each other.
                        if (b.Body != null && b.Body == a.Body) continue;
                        long key = Key(a.Collider, b.Collider);
                        if (!Overlaps(a, b)) s_Touching.Remove(key);
                        else if (!s_Touching.Contains(key)) s_Enters.Add((a, b));
                        else if (!a.Collider.isTrigger && !b.Collider.isTrigger) s_Resting.Add((a, b));
                    }
                }

                // A body pressing on a solid it already touches stays stopped on it, with no new message.
                foreach (var (a, b) in s_Resting) Stop(a, b);
                // As in Unity's order, the trigger messages of a step go out before its collision messages.
                foreach (var (a, b) in s_Enters)
                    if (a.Collider.isTrigger || b.Collider.isTrigger) Enter(a, b);
                foreach (var (a, b) in s_Enters) Enter(a, b);
                s_Enters.Clear();
                s_Resting.Clear();
            }

            foreach (var rb in bodies)
                if (rb.IsLive) rb.m_LastStepEnd = rb.transform.position;
        }

        /// <summary>
        /// A new contact. An earlier message of this step may have disabled, moved or destroyed either side, so the
        /// pair is checked again as it is now (and a pair already entered is skipped).
        /// </summary>
        static void Enter(Shape a, Shape b)
        {
            if (!a.Collider.IsLive || !b.Collider.IsLive) return;
            long key = Key(a.Collider, b.Collider);
            if (s_Touching.Contains(key)) return;
            a.Place();
            b.Place();
            if (!Overlaps(a, b)) return;
            s_Touching.Add(key);

            if (a.Collider.isTrigger || b.Collider.isTrigger)
            {
                Send(a, "OnTriggerEnter", b.Collider);
                Send(b, "OnTriggerEnter", a.Collider);
                return;
            }

            Stop(a, b);
            Send(a, "OnCollisionEnter", new Collision(b.Collider, b.Body));
            Send(b, "OnCollisionEnter", new Collision(a.Collider, a.Body));
        }

        /// <summary>
        /// A solid contact: the body that moved into it goes back along this step's move to where it just touches
        /// (found by halving the move) and stops. When both bodies moved, both go back to where they were.
        /// </summary>
        static void Stop(Shape a, Shape b)
        {
            bool stopA = CanStop(a.Body), stopB = CanStop(b.Body);
            if (stopA && stopB)
            {
                a.Body.StopAt(0f);
                b.Body.StopAt(0f);
                return;
            }
            var mover = stopA ? a : stopB ? b : null;
            if (mover == null) return;
            var other = mover == a ? b : a;
            float lo = 0f, hi = mover.Body.m_StepLimit;
            for (int i = 0; i < 10; i++)
            {
                float mid = (lo + hi) / 2;
                mover.Body.MoveAlongStep(mid);
                mover.Place();
                if (Overlaps(mover, other)) hi = mid; else lo = mid;
            }
            mover.Body.StopAt(lo);
            mover.Place();
        }

        static bool CanStop(Rigidbody body) => body != null && !body.isKinematic && body.m_ActiveThisStep && body.IsLive;

        /// <summary>Unity sends a contact to the collider's object and, for a collider on a child, to its body's object.</summary>
        static void Send(Shape s, string message, object arg)
        {
            var go = s.Collider.gameObject;
            if (go != null && !go.IsDestroyed) go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            if (s.Body != null && !s.Body.IsDestroyed)
            {
                var bodyGo = s.Body.gameObject;
                if (bodyGo != go && bodyGo != null && !bodyGo.IsDestroyed) bodyGo.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            }
        }

        static long Key(Collider a, Collider b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            if (x > y) { int t = x; x = y; y = t; }
            return ((long)x << 32) | (uint)y;
        }

        /// <summary>World boxes first, then the separating-axis test of the two placed boxes.</summary>
        static bool Overlaps(Shape a, Shape b)
        {
            if (a.Max.x <= b.Min.x || b.Max.x <= a.Min.x) return false;
            if (a.Max.y <= b.Min.y || b.Max.y <= a.Min.y) return false;
            if (a.Max.z <= b.Min.z || b.Max.z <= a.Min.z) return false;

            var d = b.Center - a.Center;
            Vector3[] ea = { a.A0, a.A1, a.A2 };
            Vector3[] eb = { b.A0, b.A1, b.A2 };
            for (int i = 0; i < 3; i++)
            {
                if (Separates(Vector3.Cross(ea[(i + 1) % 3], ea[(i + 2) % 3]), d, ea, eb)) return false;
                if (Separates(Vector3.Cross(eb[(i + 1) % 3], eb[(i + 2) % 3]), d, ea, eb)) return false;
            }
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                {
                    // Nearly parallel edges give no axis of their own.
                    var axis = Vector3.Cross(ea[i], eb[j]);
                    if (axis.sqrMagnitude <= 1e-8f * ea[i].sqrMagnitude * eb[j].sqrMagnitude) continue;
                    if (Separates(axis, d, ea, eb)) return false;
                }
            return true;
        }

        static bool Separates(Vector3 axis, Vector3 d, Vector3[] ea, Vector3[] eb)
        {
            if (axis.sqrMagnitude < 1e-20f) return false;
            float ra = Math.Abs(Vector3.Dot(ea[0], axis)) + Math.Abs(Vector3.Dot(ea[1], axis)) + Math.Abs(Vector3.Dot(ea[2], axis));
            float rb = Math.Abs(Vector3.Dot(eb[0], axis)) + Math.Abs(Vector3.Dot(eb[1], axis)) + Math.Abs(Vector3.Dot(eb[2], axis));
            return Math.Abs(Vector3.Dot(d, axis)) >= ra + rb;
        }
    }
}
