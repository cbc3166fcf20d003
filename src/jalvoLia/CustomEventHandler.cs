/*
 * Forwards EventSystem pointer events on this object to public delegate fields, so other code can
 * react to click, enter, exit, down, up and drag without its own handler component. Each handler
 * passes the PointerEventData through unchanged and does nothing while its delegate is null.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace jalvoLia
{
    public class CustomEventHandler : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IDragHandler, IPointerUpHandler
    {
        /// <summary>
        /// Plain delegate fields: assigning with = replaces earlier listeners, while += adds to
        /// them.
        /// </summary>
        public Action<PointerEventData> ActionDrag;
        public Action<PointerEventData> ActionPointerClick;
        public Action<PointerEventData> ActionPointerDown;
        public Action<PointerEventData> ActionPointerUp;
        public Action<PointerEventData> ActionPointerEnter;
        public Action<PointerEventData> ActionPointerExit;

        public void OnDrag(PointerEventData eventData)
        {
            if(ActionDrag != null)
            {
                ActionDrag(eventData);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (ActionPointerClick != null)
            {
                ActionPointerClick(eventData);
            }
        }

        /// <summary>
        /// Handling pointer-down also makes this object the one that receives pointer-up for
        /// presses that began on it.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            if (ActionPointerDown != null)
            {
                ActionPointerDown(eventData);
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (ActionPointerEnter != null)
            {
                ActionPointerEnter(eventData);
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (ActionPointerExit != null)
            {
                ActionPointerExit(eventData);
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (ActionPointerUp != null)
            {
                ActionPointerUp(eventData);
            }
        }
    }
}
