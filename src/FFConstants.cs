/*
 * Holds only public Transform fields and no behavior; anything that uses them must read them from
 * this component. The fields are grouped by pose, with a Fionna_ set beside the unprefixed one.
 */
using UnityEngine;

public class FFConstants : MonoBehaviour 
{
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
	public Transform Current_Player;
	
	public Transform LordMonoChromicorn_Start;
	public Transform LordMonoChromicorn_Idle;
	public Transform LordMonoChromicorn_End;
}
