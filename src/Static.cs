using UnityEngine;

/// <summary>
/// Has no behaviour.
/// </summary>
public class Static : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
}
