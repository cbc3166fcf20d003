// Stand-in for Unity's UI InputField: the text (on one line, as a single-line field keeps it) and onEndEdit,
// which a field pressed and then disabled sends; there is no keyboard, so a host or test sets the text.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IPointerDownHandler
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }

        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] protected string m_Text = string.Empty;

        [NonSerialized] bool m_Focused;
        public SubmitEvent onEndEdit => m_OnEndEdit;

        public string text
        {
            get => m_Text;
            set => m_Text = (value ?? "").Replace("\0", string.Empty).Replace("\n", "").Replace("\t", "");
        }

        public void OnPointerDown(PointerEventData eventData) { m_Focused = true; }

        /// <summary>Ends editing: onEndEdit gets the text.</summary>
        protected void OnDisable()
        {
            if (!m_Focused) return;
            m_Focused = false;
            m_OnEndEdit.Invoke(m_Text);
        }
    }
}
