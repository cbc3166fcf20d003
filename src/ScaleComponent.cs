/*
 * An effect step that sets the target's local scale by blending fixed start and end scales by
 * timer progress; unlike the move steps, it never reads the current scale.
 */
using UnityEngine;

public class ScaleComponent : EffectComponentUtil
{
    private readonly Vector3 _from;
    private readonly Vector3 _to;

    /// <summary>
    /// Uniform overload: fromScale 1 and toScale 2 become (1,1,1) and (2,2,2).
    /// </summary>
    public ScaleComponent(float fromScale, float toScale, float fxTime, bool next = true) : base(fxTime, next)
    {
        _to = new Vector3(toScale, toScale, toScale);
        _from = new Vector3(fromScale, fromScale, fromScale);
    }

    public ScaleComponent(Vector3 fromScale, Vector3 toScale, float fxTime, bool next = true) : base(fxTime, next)
    {
        _to = toScale;
        _from = fromScale;
    }

    public override void Update()
    {
        var progress = GetffTimerFloat();
        GetTargetObject().transform.localScale = _from + (_to - _from) * progress;
    }
}
