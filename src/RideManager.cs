/*
 * Ride states and the two ride types, whose Fionna and Finn values 0 and 1 match EPlayerType.
 */
using System.Xml.Serialization;

using UnityEngine;

#region ERideState.
public enum ERideState
{
	None = -1,

	OnScreen,
	OffScreen,
	VampireHelp,
	Pause,
	Resume,

	/// <summary>
	/// Count is 5, one past Resume (4).
	/// </summary>
	Count
}
#endregion

#region ERideType.
public enum ERideType
{
	None = -1,

	Fionna,
	Finn,

	Count
}
#endregion
