/*
 * Holds transforms assigned in the Inspector for sword, hand, hair and head poses, the ride start
 * and end points, the root and the current player, and zeroes a shared death counter on start.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public Transform Sword_Attack;
	public Transform Sword_Ride;
	public Transform Sword_Idle;
	public Transform Hand_Idle;
	public Transform Hand_Ride;
	public Transform Fionna_Sword_Attack;
	public Transform Fionna_Sword_Ride;
	public Transform Fionna_Sword_Idle;
	public Transform Fionna_Hand_Idle;
	public Transform Fionna_Hand_Ride;
	public Transform Fionna_Hair_Idle;
	public Transform Fionna_Head_Idle;
	public Transform Fionna_Head_Ride;

	public Transform Player_Ride_Start;
	public Transform Player_Ride_End;
	public Transform Root_Game_Object;
	public Transform Current_Player;
	/// <summary>
	/// Static, so every GameManager shares this counter; each Start resets it.
	/// </summary>
	public static int Enemy_Died;

	void Start () {

		Enemy_Died = 0;
	
	}

}
