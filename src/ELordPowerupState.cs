/*
 * States of the lord powerup; Count works out to 3, after None.
 */
using UnityEngine;

#region LordManagerState.
public enum ELordPowerupState
{
    None = -1,

    ComingIn,
    Idle,
    MovingOut,

    Count
}
#endregion LordManagerState.
