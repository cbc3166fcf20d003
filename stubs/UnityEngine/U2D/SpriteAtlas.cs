// Stand-in for Unity's SpriteAtlas (UnityEngine.U2D): a set of sprites; GetSprite finds one by name. Unity
// packs atlases in the editor; here an atlas is made from its sprites (a constructor taking them, or Add).
using System;
using System.Collections.Generic;

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        [SerializeField] List<Sprite> m_PackedSprites = new List<Sprite>();
        [SerializeField] string m_Tag = "";
        [SerializeField] bool m_IsVariant;

        public SpriteAtlas() { }

        /// <summary>Stand-in only: an atlas holding these sprites (Unity builds atlases in the editor).</summary>
        public SpriteAtlas(IEnumerable<Sprite> sprites)
        {
            if (sprites != null) m_PackedSprites.AddRange(sprites);
        }

        public bool isVariant => m_IsVariant;
        public string tag { get => m_Tag; set => m_Tag = value ?? ""; }
        public int spriteCount => m_PackedSprites.Count;

        /// <summary>Stand-in only: adds a sprite to the atlas.</summary>
        public void Add(Sprite sprite) { if (sprite != null) m_PackedSprites.Add(sprite); }

        public bool CanBindTo(Sprite sprite) => sprite != null && m_PackedSprites.Contains(sprite);

        /// <summary>The packed sprite of that name (a "(Clone)" suffix on a stored name is ignored), or null.</summary>
        public Sprite GetSprite(string name)
        {
            foreach (var s in m_PackedSprites)
                if (s != null && (s.name == name || s.name == name + "(Clone)")) return s;
            return null;
        }

        /// <summary>Copies the sprites into the array (as many as fit); gives how many were copied.</summary>
        public int GetSprites(Sprite[] sprites)
        {
            int n = Math.Min(sprites.Length, m_PackedSprites.Count);
            for (int i = 0; i < n; i++) sprites[i] = m_PackedSprites[i];
            return n;
        }

        public int GetSprites(Sprite[] sprites, string name)
        {
            int n = 0;
            foreach (var s in m_PackedSprites)
                if (n < sprites.Length && s != null && s.name == name) sprites[n++] = s;
            return n;
        }
    }
}
