// Stand-in for Unity's UI Graphic, MaskableGraphic, VertexHelper and UIVertex: a UI element's colour,
// material and raycast flag; nothing is drawn, but Rebuild runs OnPopulateMesh into a VertexHelper as
// Unity's canvas update does, so a graphic's geometry (a quad by default, none for an empty image) can be read.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public enum CanvasUpdate { PreRender = 3 }

    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] protected Material m_Material;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;

        [NonSerialized] bool m_VertsDirty = true;
        static readonly VertexHelper s_VertexHelper = new VertexHelper();
        static Mesh s_WorkerMesh;

        protected static Mesh workerMesh => s_WorkerMesh ?? (s_WorkerMesh = new Mesh { name = "Shared UI Mesh" });

        public virtual Color color
        {
            get => m_Color;
            set { if (m_Color == value) return; m_Color = value; SetVerticesDirty(); }
        }

        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }

        public virtual Material material { get => m_Material; set => m_Material = value; }

        /// <summary>The RectTransform of the object; a UI element always has one, so it is added when missing.</summary>
        public RectTransform rectTransform
        {
            get
            {
                var rt = transform as RectTransform;
                if (rt == null && gameObject != null) rt = gameObject.AddComponent<RectTransform>();
                return rt;
            }
        }

        public virtual void SetAllDirty() { SetVerticesDirty(); }
        public virtual void SetVerticesDirty() { m_VertsDirty = true; }

        /// <summary>Sizes the RectTransform to the graphic's own content; a plain graphic has none.</summary>
        public virtual void SetNativeSize() { }

        /// <summary>Unity's canvas update: at PreRender a dirty graphic rebuilds its geometry into the worker mesh.</summary>
        public virtual void Rebuild(CanvasUpdate update)
        {
            if (update != CanvasUpdate.PreRender) return;
            if (m_VertsDirty) { UpdateGeometry(); m_VertsDirty = false; }
        }

        protected virtual void UpdateGeometry()
        {
            var vh = s_VertexHelper;
            if (rectTransform != null && rectTransform.rect.width >= 0 && rectTransform.rect.height >= 0) OnPopulateMesh(vh);
            else vh.Clear();
            vh.FillMesh(workerMesh);
        }

        /// <summary>The default geometry: one quad over the rect, in the graphic's colour.</summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            var r = GetPixelAdjustedRect();
            Color32 c = color;
            vh.Clear();
            vh.AddVert(new Vector3(r.xMin, r.yMin), c, new Vector2(0f, 0f));
            vh.AddVert(new Vector3(r.xMin, r.yMax), c, new Vector2(0f, 1f));
            vh.AddVert(new Vector3(r.xMax, r.yMax), c, new Vector2(1f, 1f));
            vh.AddVert(new Vector3(r.xMax, r.yMin), c, new Vector2(1f, 0f));
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }

        public Rect GetPixelAdjustedRect() => rectTransform != null ? rectTransform.rect : new Rect();

        protected virtual void OnEnable() { SetAllDirty(); }

        /// <summary>A UI element needs a RectTransform: adding one gives the object one, as RequireComponent does.</summary>
        internal override void OnAttached()
        {
            if (gameObject != null && !(transform is RectTransform)) gameObject.AddComponent<RectTransform>();
        }
    }

    /// <summary>A Graphic that a Mask can clip; nothing is clipped here.</summary>
    public abstract class MaskableGraphic : Graphic
    {
    }

    [Serializable]
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector4 uv0;
    }

    /// <summary>Collects the vertices and triangles of a UI element, as Unity's VertexHelper does.</summary>
    public class VertexHelper : IDisposable
    {
        readonly List<UIVertex> m_Verts = new List<UIVertex>();
        readonly List<int> m_Indices = new List<int>();

        public void Clear() { m_Verts.Clear(); m_Indices.Clear(); }

        public void AddVert(Vector3 position, Color32 color, Vector4 uv0) => m_Verts.Add(new UIVertex { position = position, color = color, uv0 = uv0 });
        public void AddVert(Vector3 position, Color32 color, Vector2 uv0) => AddVert(position, color, new Vector4(uv0.x, uv0.y, 0, 0));

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            m_Indices.Add(idx0); m_Indices.Add(idx1); m_Indices.Add(idx2);
        }

        public void FillMesh(Mesh mesh)
        {
            mesh.Clear();
            if (m_Verts.Count >= 65000) throw new ArgumentException("Mesh can not have more than 65000 vertices");
            var pos = new Vector3[m_Verts.Count];
            var col = new Color32[m_Verts.Count];
            var uv = new Vector2[m_Verts.Count];
            for (int i = 0; i < m_Verts.Count; i++)
            {
                pos[i] = m_Verts[i].position; col[i] = m_Verts[i].color;
                uv[i] = new Vector2(m_Verts[i].uv0.x, m_Verts[i].uv0.y);
            }
            mesh.vertices = pos;
            mesh.colors32 = col;
            mesh.uv = uv;
            mesh.triangles = m_Indices.ToArray();
        }

        public void Dispose() { Clear(); }
    }
}
