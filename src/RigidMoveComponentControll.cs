/*
 * An effect step that drives the target's Rigidbody from its world position on the first Update
 * toward a fixed world destination, using MovePosition so the physics engine performs the move.
 */
using UnityEngine;

public class RigidMoveComponentControll : EffectComponentUtil
{
    private Vector3 toPos;
    private Vector3 fromPos;
    private bool first = true;

    public RigidMoveComponentControll(Vector3 pos, float fxTime, bool next = true) : base(fxTime, next)
    {
        toPos = pos;
    }

    public Vector3 endPos
    {
        get { return toPos; }
    }

    /// <summary>
    /// Reads zero until the first Update has captured the start.
    /// </summary>
    public Vector3 startPos
    {
        get { return fromPos; }
    }

    public override void Update()
    {
        if (first)
        {
            first = false;
            fromPos = GetTargetObject().transform.position;
        }

        float progress = GetffTimerFloat();
        GetTargetObject().GetComponent<Rigidbody>().MovePosition(fromPos + (toPos - fromPos) * progress);
    }
}
