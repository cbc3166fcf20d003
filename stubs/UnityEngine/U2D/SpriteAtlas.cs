// Stand-in for Unity's SpriteAtlas (UnityEngine.U2D): a set of sprites; GetSprite finds one by name. Unity
// packs atlases in the editor; here an atlas is made from its sprites (a constructor taking them).
using System;
using System.Collections.Generic;

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        [SerializeField] List<Sprite> m_PackedSprites = new List<Sprite>();

        /// <summary>Stand-in only: an atlas holding these sprites (Unity builds atlases in the editor).</summary>
        public SpriteAtlas(IEnumerable<Sprite> sprites)
        {
            if (sprites != null) m_PackedSprites.AddRange(sprites);
        }

        /// <summary>The packed sprite of that name (a "(Clone)" suffix on a stored name is ignored), or null.</summary>
        public Sprite GetSprite(string name)
        {
            foreach (var s in m_PackedSprites)
                if (s != null && (s.name == name || s.name == name + "(Clone)")) return s;
            return null;
        }
    }
}
