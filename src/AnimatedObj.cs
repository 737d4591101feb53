/*
 * Declares the callback contract for animations and the enums it uses: AnimState tags each
 * callback as an update, a completion or an interruption, and AnimationMode and EasingType name
 * how a value changes over time.
 */
using UnityEngine;

//================================================================
//Section 1 : IAnimationDelegate
//================================================================
public interface IAnimationDelegate
{
    /// <summary>
    /// data defaults to null, so callers may leave it out.
    /// </summary>
    void AnimCallback(string animId, AnimState animState, object data = null);
    void RemoveAnims();
}

//================================================================
//Section 1 : Anim State enum.
//================================================================
public enum AnimState
{
    Update,
    Complete,
    Interrupted,
}

public enum AnimationMode
{
    Linear,
    Curve,
}

//================================================================
//Section 2 : AnimEasingEquation
//================================================================

public enum EasingType
{
    Step,
    Linear,
    Sine,
    Quadratic,
    Cubic,
    Quartic,
    Quintic,
}
