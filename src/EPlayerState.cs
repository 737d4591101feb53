/*
 * Player states from Idle (0) to Paused (7); Count is 8, None is -1.
 */
using System.Xml.Serialization;

using UnityEngine;


#region PlayerState.
public enum EPlayerState
{
	None = -1,

	Idle,
	Falling,
	Attack,
	AfterAttack,
	StandingOnRide,
	OutOfEnergy,
	GameOver,
	Paused,

	Count
}

#endregion //PlayerState.
