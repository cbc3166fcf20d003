// Stand-in for Unity's Collider, BoxCollider and SphereCollider: shapes in the object's local space that
// Physics.Simulate places in the world through the transform and tests for overlap.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Collider : Component
    {
        internal static readonly List<Collider> s_All = new List<Collider>();

        public bool enabled = true;
        public bool isTrigger;

        /// <summary>The Rigidbody on this object or the nearest parent, as Unity attaches it.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        /// <summary>The shape as a box in local space: centre and half size.</summary>
        internal virtual void LocalBox(out Vector3 center, out Vector3 half)
        {
            center = Vector3.zero;
            half = Vector3.zero;
        }

        /// <summary>The shape placed in the world: a centre and three half-edge vectors (a parallelepiped).</summary>
        internal void WorldBox(out Vector3 center, out Vector3 ax, out Vector3 ay, out Vector3 az)
        {
            LocalBox(out var c, out var h);
            var m = transform.localToWorldMatrix;
            center = m.MultiplyPoint3x4(c);
            ax = m.MultiplyVector(new Vector3(h.x, 0, 0));
            ay = m.MultiplyVector(new Vector3(0, h.y, 0));
            az = m.MultiplyVector(new Vector3(0, 0, h.z));
        }

        internal bool IsLive => enabled && !IsDestroyed && gameObject != null && gameObject.activeInHierarchy;

        internal override void OnAttached()
        {
            if (!s_All.Contains(this)) s_All.Add(this);
        }

        internal override void OnDetached()
        {
            s_All.Remove(this);
        }
    }

    public partial class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override void LocalBox(out Vector3 c, out Vector3 half)
        {
            c = center;
            half = size * 0.5f;
        }
    }

    /// <summary>Tested as the box around the sphere.</summary>
    public partial class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override void LocalBox(out Vector3 c, out Vector3 half)
        {
            c = center;
            half = new Vector3(radius, radius, radius);
        }
    }
}
