/*
 * Player manager states and the two player types; Count is 4 and 2 respectively, with None at -1.
 */
using UnityEngine;

#region PlayerManagerState.
public enum EPlayerManagerState
{
	None = -1,

	Idle,
	PlayerOnScreen,
	PlayerFalled,
	PlayerPickedUp,

	Count
}
#endregion // PlayerManagerState.

#region Player Types.
public enum EPlayerType
{
	None = -1,

	Fionna,
	Finn,

	Count
}
#endregion Player Types.
