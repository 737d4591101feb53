/*
 * Level manager states; None is -1 and Count works out to 5.
 */
using UnityEngine;

#region LevelManagerState.
public enum ELevelManagerState
{
    None = -1,

    GamePlay,
    Paused,
    ResumeGamePlay,

    PlayerFalled,
    PlayerPickedUp,

    Count
};
#endregion  // LevelManagerState.
