// Stand-in for Unity's UI Image and RawImage: sprite or texture, fillAmount clamped to 0..1, SetNativeSize from
// the sprite's pixel size; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite
        {
            get => m_Sprite;
            set { if (m_Sprite == value) return; m_Sprite = value; SetAllDirty(); }
        }

        /// <summary>How much of a Filled image shows, 0 to 1; values outside are clamped, as in Unity.</summary>
        public float fillAmount
        {
            get => m_FillAmount;
            set
            {
                float v = Mathf.Clamp01(value);
                if (m_FillAmount == v) return;
                m_FillAmount = v;
                SetVerticesDirty();
            }
        }

        /// <summary>Makes the RectTransform the sprite's pixel size (anchors collapsed to anchorMin), as Unity does
        /// for a sprite of 100 pixels per unit on a canvas of that reference.</summary>
        public override void SetNativeSize()
        {
            var s = sprite;
            if (s == null) return;
            var rt = rectTransform;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(s.rect.width, s.rect.height);
            SetAllDirty();
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;

        public Texture texture
        {
            get => m_Texture;
            set { if (m_Texture == value) return; m_Texture = value; SetVerticesDirty(); }
        }
    }
}
