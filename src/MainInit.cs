/*
 * Spawns the MainDriver prefab and names it MainDriver unless such an object already exists, in
 * which case this object destroys itself.
 */
using UnityEngine;

public class MainInit : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		if (GameObject.Find ("MainDriver") == null) 
		{
			GameObject mainDriver;
			mainDriver = Instantiate (Resources.Load("Prefabs/Common/MainDriver")) as GameObject;
			mainDriver.name = "MainDriver";
		}
		else 
		{
			Destroy(gameObject);
		}
	}
}
