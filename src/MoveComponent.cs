/*
 * An effect step that moves its target by a fixed local offset, scaled by the base timer's
 * progress, from the local position seen on its first Update.
 */
using UnityEngine;

public class MoveComponent : EffectComponentUtil
{
    private Vector3 fromPos;
    public Vector3 offset;
    private bool first = true;

    public MoveComponent(Vector3 offset, float fxTime, bool next = true) : base(fxTime, next)
    {
        this.offset = offset;
    }

    public override void Update()
    {
        // The start is captured on the first run, so the move begins where the target is when the
        // effect starts, not when the step was built.
        if (first)
        {
            first = false;
            fromPos = GetTargetObject().transform.localPosition;
        }

        var progress = GetffTimerFloat();
        GetTargetObject().transform.localPosition = fromPos + offset * progress;
    }
}
