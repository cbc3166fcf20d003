/*
 * Painter forwards a paint request, with its own Decal texture, to the PainterUtil singleton. Once
 * IsInitSuccess is true, PainterUtil calls UVPaint.Restore and then UVPaint.Create, placing a
 * coloured decal of random size at the given point.
 */
using UnityEngine;
using iRobi;

public class Painter : MonoBehaviour
{
    public Texture2D Decal;

    public void Build(GameObject target, Color col,Vector3 point)
    {
        PainterUtil.Instance.Build(target, Decal, col, point);
    }
}
public class PainterUtil : MonoBehaviour
{
    private static PainterUtil _instance;

    public bool IsInitSuccess;

    private PainterUtil()
    {
        // Instance stays null until Unity constructs a PainterUtil component, so calling
        // Painter.Build before then fails.
        _instance = this;
    }

    public static PainterUtil Instance
    {
        get { return _instance; }
    }

    public void Build(GameObject target, Texture2D decal,Color col,Vector3 point)
    {
        if(IsInitSuccess)
        {
            // Both calls use this component's rotation, not the target's. Restore uses size 1.60,
            // which is larger than any Create size drawn from 0.60 to 0.84.
            UVPaint.Restore(target, point, transform.rotation, decal, UVPaint.Normalized_DeepAlpha(0f), UVPaint.DecalSize(1.60f));
            UVPaint.Create(target, point, transform.rotation, decal
                , UVPaint.Normalized_DeepAlpha(0f)
                , UVPaint.DecalColor(col), UVPaint.DecalSize(Random.Range(0.60f, 0.84f))
                );
        }

    }
}
