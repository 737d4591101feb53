using UnityEngine;

public class AnimationCallBacks : MonoBehaviour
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
	/// Animation event: removes the parent object, then reports the hint finished.
	/// </summary>
	public void AnimationCompleted ()
	{
		Destroy (gameObject.transform.parent.gameObject);

		EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_HINT_FINISHED, null);
	}
}
