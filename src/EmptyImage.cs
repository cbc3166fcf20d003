/*
 * A UI Graphic that draws nothing: OnPopulateMesh clears every vertex.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmptyImage : Graphic
{
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
    }
}
