/*
 * On each pause and resume, reassigns the vertex, colour and UV arrays of every
 * SkinnedMeshRenderer's shared mesh to themselves, so Unity receives the mesh data again.
 */
using UnityEngine;

//避免后台切回前台出现Render Error
public class bugFix : MonoBehaviour
{
    void OnApplicationPause(bool paused)
    {
        Object[] skinnedRenderers = Object.FindObjectsOfType(typeof(SkinnedMeshRenderer));
        foreach (Object obj in skinnedRenderers)
        {
            SkinnedMeshRenderer skin = (SkinnedMeshRenderer)obj;
            // sharedMesh is used, so a mesh shared by several renderers is rewritten once per
            // renderer.
            skin.sharedMesh.vertices = skin.sharedMesh.vertices;
            skin.sharedMesh.colors = skin.sharedMesh.colors;
            skin.sharedMesh.colors32 = skin.sharedMesh.colors32;
            skin.sharedMesh.uv = skin.sharedMesh.uv;
        }
    }
}
