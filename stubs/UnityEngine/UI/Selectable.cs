// Stand-in for Unity's UI Selectable and Button: the image of a button, and Button.onClick, which a pointer click
// invokes.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        /// <summary>The target graphic when it is an Image: the Graphic on the same object, as Awake finds it.</summary>
        public Image image => GetComponent<Graphic>() as Image;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick => m_OnClick;

        /// <summary>A click on an active, enabled button (ExecuteEvents sends it to no other) invokes onClick once.</summary>
        public virtual void OnPointerClick(PointerEventData eventData) => m_OnClick.Invoke();
    }
}
