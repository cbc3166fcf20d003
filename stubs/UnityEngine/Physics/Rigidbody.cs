// Stand-in for Unity's Rigidbody and RigidbodyConstraints: a body that Physics.Simulate moves by its velocity
// (plus gravity when useGravity), with per-axis constraints, and MovePosition applied at the next fixed step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public partial class Rigidbody : Component
    {
        internal static readonly List<Rigidbody> s_All = new List<Rigidbody>();

        public bool isKinematic;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        Vector3 m_Velocity;
        Vector3 m_AngularVelocity;

        // Runtime state of the simulation, not part of the body's settings.
        [NonSerialized] bool m_HasMove;
        [NonSerialized] Vector3 m_MoveTarget;
        [NonSerialized] internal Vector3 m_StepStart;
        [NonSerialized] internal Vector3 m_LastStepEnd = new Vector3(float.NaN, float.NaN, float.NaN);
        [NonSerialized] internal bool m_ActiveThisStep;
        [NonSerialized] Vector3 m_StepEnd;
        /// <summary>How far along this step's move the body may go after the solid contacts found so far.</summary>
        [NonSerialized] internal float m_StepLimit = 1f;

        public Vector3 velocity { get => m_Velocity; set => m_Velocity = value; }
        /// <summary>Radians per second, as in Unity.</summary>
        public Vector3 angularVelocity { get => m_AngularVelocity; set => m_AngularVelocity = value; }

        /// <summary>The body's world position; setting it teleports the body (and drops a pending MovePosition).</summary>
        public Vector3 position
        {
            get => transform.position;
            set { m_HasMove = false; transform.position = value; }
        }

        /// <summary>Moves the body to the position at the next fixed step, where collisions are then tested.</summary>
        public void MovePosition(Vector3 target)
        {
            m_HasMove = true;
            m_MoveTarget = target;
        }

        /// <summary>A body the simulation itself moves: not kinematic and not frozen on every position axis.</summary>
        internal bool IsFree => !isKinematic && (constraints & RigidbodyConstraints.FreezePosition) != RigidbodyConstraints.FreezePosition;

        internal bool IsLive => !IsDestroyed && gameObject != null && gameObject.activeInHierarchy;

        /// <summary>One fixed step of motion; remembers where the body was so a solid contact can put it back.</summary>
        internal void Integrate(float dt)
        {
            var tr = transform;
            m_StepStart = tr.position;
            m_StepLimit = 1f;
            if (m_HasMove)
            {
                m_HasMove = false;
                tr.position = m_MoveTarget;
            }
            if (!isKinematic) Move(tr, dt);
            m_StepEnd = tr.position;
        }

        void Move(Transform tr, float dt)
        {
            if (useGravity) m_Velocity += Physics.gravity * dt;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) m_Velocity.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) m_Velocity.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) m_Velocity.z = 0;
            if (m_Velocity.sqrMagnitude > 0) tr.position = tr.position + m_Velocity * dt;

            var w = m_AngularVelocity;
            if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0;
            if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0;
            if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0;
            float speed = w.magnitude;
            if (speed > 1e-6f) tr.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, w / speed) * tr.rotation;
        }

        /// <summary>Places the body at a fraction of this step's move (0: where the step began, 1: where it ended).</summary>
        internal void MoveAlongStep(float t)
        {
            transform.position = Vector3.LerpUnclamped(m_StepStart, m_StepEnd, t);
        }

        /// <summary>Puts the body back to a fraction of this step's move and stops it.</summary>
        internal void StopAt(float t)
        {
            m_StepLimit = Math.Min(m_StepLimit, t);
            MoveAlongStep(m_StepLimit);
            m_Velocity = Vector3.zero;
        }

        internal override void OnAttached()
        {
            if (!s_All.Contains(this)) s_All.Add(this);
        }

        internal override void OnDetached()
        {
            s_All.Remove(this);
        }
    }
}
