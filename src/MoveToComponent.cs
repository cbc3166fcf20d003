/*
 * An effect step that moves its target in a straight line to a fixed destination, in local or
 * world space as the constructor flag chooses. It starts from the position it reads on its first
 * Update, and each frame sets the position from the base timer's progress.
 */
using UnityEngine;

public class MoveToComponent : EffectComponentUtil
{
    /// <summary>
    /// Chooses local or world space both for reading the start and for writing each frame's
    /// position.
    /// </summary>
    private readonly bool _local;
    private readonly Vector3 _toPos;
    private Vector3 _fromPos;
    private bool _first = true;

    public MoveToComponent(Vector3 pos, bool localPos, float fxTime, bool next = true) : base(fxTime, next)
    {
        _toPos = pos;
        _local = localPos;
    }

    public Vector3 EndPos
    {
        get { return _toPos; }
    }

    public Vector3 startPos
    {
        get { return _fromPos; }
    }

    public override void Update()
    {
        if (_first)
        {
            _first = false;
            _fromPos = _local
                ? GetTargetObject().transform.localPosition
                : GetTargetObject().transform.position;
        }

        float progress = GetffTimerFloat();
        // Linear blend: from (0,0,0) to (2,0,4) at progress 0.5 gives (1,0,2).
        Vector3 position = _fromPos + (_toPos - _fromPos) * progress;
        if (_local)
        {
            GetTargetObject().transform.localPosition = position;
        }
        else
        {
            GetTargetObject().transform.position = position;
        }
    }
}
