// Stand-in for Unity's Mesh, MeshFilter and CombineInstance: vertex data kept in arrays (getters return
// copies, as in Unity) and CombineMeshes merging meshes through their matrices.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Vector2[] m_UV = new Vector2[0];
        Color[] m_Colors = new Color[0];
        int[] m_Triangles = new int[0];

        public Mesh() { }

        public int vertexCount => m_Vertices.Length;

        public Vector3[] vertices { get => (Vector3[])m_Vertices.Clone(); set => m_Vertices = Copy(value); }
        public Vector2[] uv { get => (Vector2[])m_UV.Clone(); set => m_UV = Copy(value); }
        public Color[] colors { get => (Color[])m_Colors.Clone(); set => m_Colors = Copy(value); }

        public Color32[] colors32
        {
            get => Array.ConvertAll(m_Colors, c => (Color32)c);
            set => m_Colors = value != null ? Array.ConvertAll(value, c => (Color)c) : new Color[0];
        }

        /// <summary>Indices into the vertices, three a triangle; indices outside the vertices are refused, as in Unity.</summary>
        public int[] triangles
        {
            get => (int[])m_Triangles.Clone();
            set
            {
                var t = Copy(value);
                if (t.Length % 3 != 0) { Debug.LogError("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3."); return; }
                foreach (var i in t)
                    if (i < 0 || i >= m_Vertices.Length) { Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices."); return; }
                m_Triangles = t;
            }
        }

        static T[] Copy<T>(T[] a) => a != null ? (T[])a.Clone() : new T[0];

        public void Clear()
        {
            m_Vertices = new Vector3[0]; m_UV = new Vector2[0]; m_Colors = new Color[0]; m_Triangles = new int[0];
        }

        /// <summary>Makes this mesh the meshes of the instances, each moved by its matrix, one after the other; the
        /// triangles of each point at its own vertices.</summary>
        public void CombineMeshes(CombineInstance[] combine)
        {
            var verts = new List<Vector3>(); var uv = new List<Vector2>(); var colors = new List<Color>(); var tris = new List<int>();
            bool allUV = true, allColors = true;
            foreach (var ci in combine)
            {
                var m = ci.mesh;
                if (m == null) continue;
                allUV &= m.m_UV.Length == m.m_Vertices.Length;
                allColors &= m.m_Colors.Length == m.m_Vertices.Length;
            }
            foreach (var ci in combine)
            {
                var m = ci.mesh;
                if (m == null) { Debug.LogWarning("Combine mesh instance is null."); continue; }
                int offset = verts.Count;
                foreach (var v in m.m_Vertices) verts.Add(ci.transform.MultiplyPoint3x4(v));
                if (allUV) uv.AddRange(m.m_UV);
                if (allColors) colors.AddRange(m.m_Colors);
                foreach (var t in m.m_Triangles) tris.Add(t + offset);
            }
            Clear();
            m_Vertices = verts.ToArray();
            if (allUV) m_UV = uv.ToArray();
            if (allColors) m_Colors = colors.ToArray();
            m_Triangles = tris.ToArray();
        }

        /// <summary>Instantiate copies the arrays, so the copy is a mesh of its own.</summary>
        internal override Object CloneAsset() => Copy(this);

        internal static Mesh Copy(Mesh src)
        {
            return new Mesh
            {
                name = src.name,
                m_Vertices = Copy(src.m_Vertices), m_UV = Copy(src.m_UV), m_Colors = Copy(src.m_Colors), m_Triangles = Copy(src.m_Triangles)
            };
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public sealed class MeshFilter : Component
    {
        [SerializeField] Mesh m_Mesh;

        public Mesh sharedMesh { get => m_Mesh; set => m_Mesh = value; }
    }
}
