/*
 * Enums for one enemy's state and for the enemy manager's state.
 */
using System.Xml.Serialization;
using UnityEngine;

#region EnemyState.
public enum EEnemyState
{
    None = -1,

    Idle,
    Freeze,
    BumpBack,
    CollidedByRide,
    TrappedByRide,
    TrappedByShield,

    /// <summary>
    /// Count is 6, one past TrappedByShield (5).
    /// </summary>
    Count
}
#endregion  // EnemyState.

#region EnemyManagerState.
public enum EEnemyManagerState
{
    None = -1,

    Idle,
    Move,
    MoveBackwards,
    PlayerFalled,
    PlayerPickedUp,

    /// <summary>
    /// Count is 5 here.
    /// </summary>
    Count
}
#endregion //EnemyManagerState.
