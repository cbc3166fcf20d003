// Stand-in for the property side of Unity's Material (colour, main texture, named floats, colours and
// textures). Values are kept by property name; nothing is drawn. The core file holds the constructors and the
// shader.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Material
    {
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

        /// <summary>"_Color"; white until set, as the standard shaders start.</summary>
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

        /// <summary>"_MainTex".</summary>
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        public void SetFloat(string name, float value) => m_Floats[name] = value;
        public float GetFloat(string name) => m_Floats.TryGetValue(name, out var v) ? v : 0f;
        public void SetColor(string name, Color value) => m_Colors[name] = value;
        public Color GetColor(string name) => m_Colors.TryGetValue(name, out var c) ? c : name == "_Color" ? Color.white : new Color(0, 0, 0, 0);
        public void SetTexture(string name, Texture value) => m_Textures[name] = value;
        public Texture GetTexture(string name) => m_Textures.TryGetValue(name, out var t) ? t : null;

        /// <summary>Takes every property value of another material (not its name or shader).</summary>
        public void CopyPropertiesFromMaterial(Material mat)
        {
            if (mat == null) throw new ArgumentNullException(nameof(mat));
            m_Floats = new Dictionary<string, float>(mat.m_Floats);
            m_Colors = new Dictionary<string, Color>(mat.m_Colors);
            m_Textures = new Dictionary<string, Texture>(mat.m_Textures);
        }

        /// <summary>new Material(source): the same shader and property values.</summary>
        partial void CopyFrom(Material source)
        {
            shader = source.shader;
            CopyPropertiesFromMaterial(source);
        }

        /// <summary>Instantiate(material) gives a material with its own property values.</summary>
        internal override Object CloneAsset() => new Material(this);
    }
}
