using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a queue of EffectComponentUtil effects on this GameObject, one after another in the order they
/// were added. An effect added with next true runs together with the effect queued after it.
/// </summary>
public class EffectController : MonoBehaviour
{
    private readonly List<EffectComponentUtil> _effects = new List<EffectComponentUtil>();

    public void AddEffect(EffectComponentUtil effect)
    {
        effect.SetTargetObject(gameObject);
        _effects.Add(effect);
    }

    /// <summary>
    /// True while any effect is queued or running; an effect leaves the queue on the frame it reaches its
    /// end.
    /// </summary>
    public bool HasEffects()
    {
        return _effects.Count > 0;
    }

    private void Update()
    {
        // The running group is the head of the queue up to and including the first effect with next false.
        int count = 0;
        while (count < _effects.Count)
        {
            count++;
            if (!_effects[count - 1].Next)
            {
                break;
            }
        }

        List<EffectComponentUtil> running = _effects.GetRange(0, count);
        foreach (EffectComponentUtil effect in running)
        {
            effect.Tick(Time.deltaTime);
            if (effect.IsFinished)
            {
                _effects.Remove(effect);
            }
        }
    }
}
