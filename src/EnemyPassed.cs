using UnityEngine;

public class EnemyPassed : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Animation event; destroys the parent, so this must sit on a child.
	/// </summary>
	public void DestroyAnimation ()
	{
		Destroy (gameObject.transform.parent.gameObject);
		
	}
}
