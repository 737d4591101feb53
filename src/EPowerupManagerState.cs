/*
 * Powerup manager states; Count is 4, one past PlayerFalled (3).
 */
using UnityEngine;

#region Manager State.
public enum EPowerupManagerState
{
	None = -1,

	Idle,
	GameRunning,
	GamePaused,
	PlayerFalled,

	Count
}
#endregion Manager State.
