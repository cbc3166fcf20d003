/*
 * Copies the world-space corners of a mask RectTransform into the shared material of each listed
 * particle system as _MinX, _MinY, _MaxX and _MaxY, once at Start.
 */
using UnityEngine;

public class ParticleSystemMask : MonoBehaviour
{
    [SerializeField] private RectTransform _maskRectTran;
    [SerializeField] private ParticleSystem[] _particlesSystems;

    private void Start()
    {
        Vector3[] vs = new Vector3[4];
        _maskRectTran.GetWorldCorners(vs);
        // GetWorldCorners fills bottom-left, top-left, top-right and bottom-right in that order,
        // so index 0 is the minimum and index 2 the maximum.
        float minX = vs[0].x;
        float minY = vs[0].y;
        float maxX = vs[2].x;
        float maxY = vs[2].y;
        foreach (var item in _particlesSystems)
        {
            // sharedMaterial is written, so every renderer using that material gets these bounds.
            item.GetComponent<Renderer>().sharedMaterial.SetFloat("_MinX", minX);
            item.GetComponent<Renderer>().sharedMaterial.SetFloat("_MinY", minY);
            item.GetComponent<Renderer>().sharedMaterial.SetFloat("_MaxX", maxX);
            item.GetComponent<Renderer>().sharedMaterial.SetFloat("_MaxY", maxY);
        }
        
    }
}
