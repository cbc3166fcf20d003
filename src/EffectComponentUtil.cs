using UnityEngine;

/// <summary>
/// One timed effect that an EffectController runs on its own GameObject. Each frame the subclass's Update
/// reads GetffTimerFloat, which goes from 0 to 1 over fxTime seconds; the last Update of an effect always
/// sees 1. With next true the effect queued after this one runs at the same time; with next false it waits
/// until this one has ended.
/// </summary>
public abstract class EffectComponentUtil
{
    private readonly float _fxTime;
    private readonly bool _next;
    private float _timer;
    private GameObject _target;

    protected EffectComponentUtil(float fxTime, bool next = true)
    {
        _fxTime = fxTime;
        _next = next;
    }

    internal bool Next
    {
        get { return _next; }
    }

    internal bool IsFinished
    {
        get { return _timer >= _fxTime; }
    }

    public abstract void Update();

    /// <summary>
    /// Elapsed part of fxTime, clamped to 0..1; an fxTime of 0 or less gives 1 at once.
    /// </summary>
    public float GetffTimerFloat()
    {
        if (_fxTime <= 0)
        {
            return 1f;
        }

        return Mathf.Clamp01(_timer / _fxTime);
    }

    /// <summary>
    /// The GameObject of the EffectController that runs this effect.
    /// </summary>
    public GameObject GetTargetObject()
    {
        return _target;
    }

    internal void SetTargetObject(GameObject target)
    {
        _target = target;
    }

    /// <summary>
    /// Advances the timer by deltaTime and applies the effect at the new time.
    /// </summary>
    internal void Tick(float deltaTime)
    {
        _timer += deltaTime;
        Update();
    }
}
