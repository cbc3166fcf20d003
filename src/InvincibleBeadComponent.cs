/*
 * Tracks a charge meter from 0 to 1. The meter fills as piles are smashed and drains every frame.
 * When it reaches 1 it switches to an invincible state that drains at its own rate, and once the
 * meter is empty the smash count resets. OnSmashPiles fills the meter, Update drains it and sends
 * a one-time tip, and SetContinue jumps straight to full invincibility.
 */
using UnityEngine;

public class InvincibleBeadComponent : MonoBehaviour
{
    private int _smashCount = 0;
    /// <summary>
    /// Charging starts on the first smash whose count exceeds this value; with 5, that is the sixth
    /// call.
    /// </summary>
    public int SmashStart = 5;
    public float FillCount = 0.05f;
    public float UnfillCount = 0.3f;
    /// <summary>
    /// Drain per second while invincible; at 0.5 a full meter lasts 2 seconds.
    /// </summary>
    public float InvincibleSpeed = 0.5f;
    private float _invincibleFill = 0.0f;
    private bool _isCharging = false;
    private bool _isInvincible = false;

    private bool _isTipsShow = false;
    // Use this for initialization
    void Start()
    {

    }

    public void Reset()
    {
        _smashCount = 0;
        _isCharging = false;
        _isInvincible = false;
        _isTipsShow = false;
        _invincibleFill = 0;
    }

    public void OnSmashPiles()
    {
        _smashCount++;
        // On the call that starts charging, FillCount is added here and again in the block below,
        // so with 0.05 the meter goes from 0 to 0.1.
        if (_smashCount > SmashStart && (!_isCharging) && (!_isInvincible))
        {
            _isCharging = true;
            _invincibleFill += FillCount;
        }
        if (_isCharging)
        {
            _invincibleFill += FillCount;
            // Ignoring the drain in Update, 18 more smashes at 0.05 take the meter from 0.1 to 1.
            if (_invincibleFill >= 1)
            {
                _isCharging = false;
                _isInvincible = true;
                _isTipsShow = false;
            }
            _invincibleFill = Mathf.Clamp01(_invincibleFill);
        }
        
        // Arms a one-time notification that Update sends if the meter falls back to 0.85 without
        // turning invincible; a meter that is invincible arms nothing.
        if (_invincibleFill >= 0.9f && !_isInvincible)
        {
            _isTipsShow = true;
        }
    }

    /// <summary>
    /// Puts the meter at 1 in the invincible state without charging, and disarms any pending tip.
    /// </summary>
    public void SetContinue()
    {
        _isCharging = false;
        _isInvincible = true;
        _isTipsShow = false;
        _invincibleFill = 1;
    }

    public float GetInvincibleFill()
    {
        return _invincibleFill;
    }

    /// <summary>
    /// True only while charging; it becomes false once the meter turns invincible.
    /// </summary>
    public bool IsProessFire()
    {
        return _isCharging;
    }

    public bool IsInvincible()
    {
        return _isInvincible;
    }

    void Update()
    {
        // An empty meter is left alone, so the reset below runs only on the frame the meter
        // reaches zero.
        if (_invincibleFill > 0)
        {
            if (_isInvincible)
            {
                _invincibleFill -= Time.deltaTime * InvincibleSpeed;
            }
            else
            {
                _invincibleFill -= Time.deltaTime * UnfillCount;
                if (_isTipsShow && _invincibleFill <= 0.85f)
                {
                    _isTipsShow = false;
                    ApplicationFacade.Instance.SendNotification("TIP_ZHICHAYIDIAN");
                }
            }
            // Invincibility ends only here, when the meter is drained, and the smash threshold
            // must then be passed again.
            if (_invincibleFill <= 0f)
            {
                _smashCount = 0;
                _isCharging = false;
                _isInvincible = false;
            }
            _invincibleFill = Mathf.Clamp01(_invincibleFill);
        }
    }
}
