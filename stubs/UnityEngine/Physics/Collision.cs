// Stand-in for Unity's Collision: what OnCollisionEnter receives about the other side of a solid contact.
namespace UnityEngine
{
    public class Collision
    {
        readonly Collider m_Collider;
        readonly Rigidbody m_Body;

        internal Collision(Collider other, Rigidbody otherBody)
        {
            m_Collider = other;
            m_Body = otherBody;
        }
        /// <summary>As in Unity: the body's object when the hit collider has one, else the collider's.</summary>
        public GameObject gameObject => m_Body != null ? m_Body.gameObject : m_Collider.gameObject;
        public Transform transform => m_Body != null ? m_Body.transform : m_Collider.transform;
    }
}
