// Stand-in for Unity's Canvas, CanvasScaler and GraphicRaycaster: the sorting order, and the scale factor that a
// Constant Pixel Size CanvasScaler gives its root canvas; nothing is laid out, drawn or raycast.
namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        [SerializeField] int m_SortingOrder;
        [SerializeField] float m_ScaleFactor = 1f;

        public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }

        /// <summary>The factor the whole canvas is scaled by (set by a CanvasScaler); at least a tiny positive value.</summary>
        public float scaleFactor { get => m_ScaleFactor; set => m_ScaleFactor = Mathf.Max(0.0001f, value); }

        /// <summary>True when no Canvas sits above this one.</summary>
        public bool isRootCanvas => transform == null || transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null;

        /// <summary>A canvas needs a RectTransform: adding one gives the object one, as RequireComponent does.</summary>
        internal override void OnAttached()
        {
            if (gameObject != null && !(transform is RectTransform)) gameObject.AddComponent<RectTransform>();
        }
    }
}

namespace UnityEngine.UI
{
    public class CanvasScaler : EventSystems.UIBehaviour
    {
        [SerializeField] protected float m_ScaleFactor = 1f;

        /// <summary>The scale of a Constant Pixel Size canvas; setting it passes it on to the Canvas.</summary>
        public float scaleFactor { get => m_ScaleFactor; set { m_ScaleFactor = Mathf.Max(0.01f, value); Handle(); } }

        protected virtual void OnEnable() { Handle(); }

        /// <summary>Gives the scale factor to the root Canvas on this object.</summary>
        protected virtual void Handle()
        {
            if (gameObject == null) return;
            var canvas = GetComponent<Canvas>();
            if (canvas == null || !canvas.isRootCanvas) return;
            canvas.scaleFactor = m_ScaleFactor;
        }
    }

    /// <summary>Marks a canvas as taking pointer input; the stand-in's host picks UI objects by name.</summary>
    public class GraphicRaycaster : EventSystems.UIBehaviour { }
}
