// Stand-in for Unity's renderers (Renderer, MeshRenderer, SkinnedMeshRenderer, SpriteRenderer,
// TrailRenderer) and the UnityEngine.Rendering enums they use: materials (with Unity's per-renderer copy on
// reading .material), sorting and shadow settings, sprite and colour; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
    public enum LightProbeUsage { Off = 0, BlendProbes = 1, UseProxyVolume = 2, CustomProvided = 4 }
    public enum ReflectionProbeUsage { Off = 0, BlendProbes = 1, BlendProbesAndSkybox = 2, Simple = 3 }
}

namespace UnityEngine
{
    public enum SpriteDrawMode { Simple = 0, Sliced = 1, Tiled = 2 }
    public enum LineTextureMode { Stretch = 0, Tile = 1, DistributePerSegment = 2, RepeatPerSegment = 3 }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material[] m_Materials = new Material[0];
        [SerializeField] ShadowCastingMode m_CastShadows = ShadowCastingMode.On;
        [SerializeField] bool m_ReceiveShadows = true;
        [SerializeField] LightProbeUsage m_LightProbeUsage = LightProbeUsage.BlendProbes;
        [SerializeField] ReflectionProbeUsage m_ReflectionProbeUsage = ReflectionProbeUsage.BlendProbes;
        [SerializeField] int m_SortingOrder;
        [SerializeField] string m_SortingLayerName = "Default";

        /// <summary>The materials this renderer has copied for itself (Unity's "(Instance)" materials); a clone
        /// of the object makes its own copies again.</summary>
        [NonSerialized] HashSet<Material> m_Owned;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }

        /// <summary>Enabled and on an active object (the stand-in has no culling).</summary>
        public bool isVisible => m_Enabled && gameObject != null && gameObject.activeInHierarchy;

        public ShadowCastingMode shadowCastingMode { get => m_CastShadows; set => m_CastShadows = value; }
        public bool receiveShadows { get => m_ReceiveShadows; set => m_ReceiveShadows = value; }
        public LightProbeUsage lightProbeUsage { get => m_LightProbeUsage; set => m_LightProbeUsage = value; }
        public ReflectionProbeUsage reflectionProbeUsage { get => m_ReflectionProbeUsage; set => m_ReflectionProbeUsage = value; }
        public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }
        public string sortingLayerName { get => m_SortingLayerName; set => m_SortingLayerName = value ?? "Default"; }
        public int sortingLayerID { get; set; }

        /// <summary>The first material, shared with every renderer that uses it.</summary>
        public Material sharedMaterial
        {
            get => m_Materials.Length > 0 ? m_Materials[0] : null;
            set
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get => (Material[])m_Materials.Clone();
            set => m_Materials = value != null ? (Material[])value.Clone() : new Material[0];
        }

        /// <summary>The first material, copied for this renderer on first read, as in Unity: changing it changes
        /// this renderer only. Setting it uses the given material as is.</summary>
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0 || m_Materials[0] == null) return null;
                m_Materials[0] = Own(m_Materials[0]);
                return m_Materials[0];
            }
            set => sharedMaterial = value;
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++)
                    if (m_Materials[i] != null) m_Materials[i] = Own(m_Materials[i]);
                return (Material[])m_Materials.Clone();
            }
            set => sharedMaterials = value;
        }

        Material Own(Material m)
        {
            if (m_Owned == null) m_Owned = new HashSet<Material>();
            if (m_Owned.Contains(m)) return m;
            var copy = new Material(m) { name = m.name + " (Instance)" };
            m_Owned.Add(copy);
            return copy;
        }
    }

    public class MeshRenderer : Renderer
    {
        public Mesh additionalVertexStreams { get; set; }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        [SerializeField] Mesh m_Mesh;
        [SerializeField] Transform[] m_Bones = new Transform[0];
        [SerializeField] Transform m_RootBone;
        [SerializeField] bool m_UpdateWhenOffscreen;

        public Mesh sharedMesh { get => m_Mesh; set => m_Mesh = value; }
        public Transform[] bones { get => (Transform[])m_Bones.Clone(); set => m_Bones = value ?? new Transform[0]; }
        public Transform rootBone { get => m_RootBone; set => m_RootBone = value; }
        public bool updateWhenOffscreen { get => m_UpdateWhenOffscreen; set => m_UpdateWhenOffscreen = value; }
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_FlipX;
        [SerializeField] bool m_FlipY;
        [SerializeField] SpriteDrawMode m_DrawMode = SpriteDrawMode.Simple;
        [SerializeField] Vector2 m_Size = Vector2.one;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Color color { get => m_Color; set => m_Color = value; }
        public bool flipX { get => m_FlipX; set => m_FlipX = value; }
        public bool flipY { get => m_FlipY; set => m_FlipY = value; }
        public SpriteDrawMode drawMode { get => m_DrawMode; set => m_DrawMode = value; }

        /// <summary>The drawn size in units: the sprite's size for a Simple sprite, the set size otherwise.</summary>
        public Vector2 size
        {
            get
            {
                if (m_DrawMode == SpriteDrawMode.Simple && m_Sprite != null)
                    return new Vector2(m_Sprite.rect.width / m_Sprite.pixelsPerUnit, m_Sprite.rect.height / m_Sprite.pixelsPerUnit);
                return m_Size;
            }
            set => m_Size = value;
        }
    }

    /// <summary>A trail behind a moving object; the stand-in keeps its settings and whether it emits. No trail
    /// points are made, so positionCount is 0 and Clear has nothing to remove.</summary>
    public sealed class TrailRenderer : Renderer
    {
        [SerializeField] float m_Time = 5f;
        [SerializeField] float m_MinVertexDistance = 0.1f;
        [SerializeField] bool m_Autodestruct;
        [SerializeField] bool m_Emitting = true;
        [SerializeField] float m_StartWidth = 1f;
        [SerializeField] float m_EndWidth = 1f;
        [SerializeField] Color m_StartColor = Color.white;
        [SerializeField] Color m_EndColor = Color.white;

        public float time { get => m_Time; set => m_Time = value; }
        public float minVertexDistance { get => m_MinVertexDistance; set => m_MinVertexDistance = value; }
        public bool autodestruct { get => m_Autodestruct; set => m_Autodestruct = value; }
        public bool emitting { get => m_Emitting; set => m_Emitting = value; }
        public float startWidth { get => m_StartWidth; set => m_StartWidth = value; }
        public float endWidth { get => m_EndWidth; set => m_EndWidth = value; }
        public float widthMultiplier { get => m_StartWidth; set { m_EndWidth = m_EndWidth / (m_StartWidth == 0 ? 1 : m_StartWidth) * value; m_StartWidth = value; } }
        public Color startColor { get => m_StartColor; set => m_StartColor = value; }
        public Color endColor { get => m_EndColor; set => m_EndColor = value; }

        public int positionCount => 0;

        public void Clear() { }
    }
}
