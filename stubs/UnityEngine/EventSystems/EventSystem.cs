// Stand-in for Unity's UnityEngine.EventSystems: the pointer handler interfaces, the event data classes,
// UIBehaviour, EventSystem and ExecuteEvents, with which a host sends a pointer event to the handlers of an
// object. Nothing here raycasts: the host decides which object was pressed.
using System;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        /// <summary>What the pointer is over now (set by whoever sends the event).</summary>
        public RaycastResult pointerCurrentRaycast { get; set; }
    }

    /// <summary>A hit of a pointer on a UI object: where on the screen.</summary>
    public struct RaycastResult
    {
        public Vector2 screenPosition;
    }

    /// <summary>The base of the UI components: a MonoBehaviour.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    /// <summary>The event system the pointer events come from; the host sends them itself.</summary>
    public class EventSystem : UIBehaviour
    {
    }

    /// <summary>Sends an event to the handlers of a GameObject, as Unity's ExecuteEvents does.</summary>
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, e) => h.OnPointerDown((PointerEventData)e);
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, e) => h.OnPointerUp((PointerEventData)e);
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, e) => h.OnPointerClick((PointerEventData)e);

        /// <summary>Calls the handler on every active and enabled component of the object that implements T.
        /// True when at least one handled it. An exception in a handler is logged, as in Unity.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null) return false;
            bool handled = false;
            foreach (var c in target.GetComponents<Component>())
            {
                if (!(c is T handler)) continue;
                if (c is Behaviour b && !b.isActiveAndEnabled) continue;
                try { functor(handler, eventData); }
                catch (Exception e) { Debug.LogException(e); }
                handled = true;
            }
            return handled;
        }
    }
}
