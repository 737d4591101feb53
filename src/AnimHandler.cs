using UnityEngine;

public class AnimHandler : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}

	/// <summary>
	/// Animation event; destroys the parent, so this must sit on a child.
	/// </summary>
	public void DestroyHitAnimation ()
	{
		Destroy (gameObject.transform.parent.gameObject);

	}

}
