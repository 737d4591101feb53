/*
 * HUD states; Count equals 3, the number of states after None.
 */
using UnityEngine;

#region EHudState.
public enum EHudState
{
    None = -1,

    GamePlay,
    GameOver,
    Paused,

    Count
};
#endregion
