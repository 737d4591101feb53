/*
 * Runs a chain of three cut-scene prefabs while the main camera's far clip plane is cut to 1, so
 * the camera draws almost nothing.
 */
using UnityEngine;

public class CutSceneAnimForCam : MonoBehaviour
{
	#region MonoBehaviour

	void OnEnable ()
	{
		GameObject camera = GameObject.FindWithTag ("MainCamera");
		camera.camera.farClipPlane = 1f;
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnDestroy ()
	{

	}
	#endregion

	/// <summary>
	/// Each end callback loads and spawns the next prefab.
	/// </summary>
	public void OnAnimationOneEnd ()
	{
		Object cutSceneTwo = Resources.Load ("Prefabs/CutScenes/CutSceneTwo");
		GameObject adventurerCutScene =	Object.Instantiate( cutSceneTwo ) as GameObject;
	}

	public void OnAnimationTwoEnd ()
	{
		Object cutSceneThree = Resources.Load ("Prefabs/CutScenes/CutSceneThree");
		GameObject adventurerCutScene =	Object.Instantiate( cutSceneThree ) as GameObject;
	}

	/// <summary>
	/// The third callback removes all three cut scenes by tag, restores a far clip of 1000, and
	/// raises the player-picked-up event.
	/// </summary>
	public void OnAnimationThreeEnd ()
	{
		Destroy (GameObject.FindWithTag ("CutSceneOne"));
		Destroy (GameObject.FindWithTag ("CutSceneTwo"));
		Destroy (GameObject.FindWithTag ("CutSceneThree"));

		GameObject camera = GameObject.FindWithTag ("MainCamera");
		camera.camera.farClipPlane = 1000;
		camera.SetActive (true);
		// PlayerEnergy is copied into tempEnergy before the event fires, so listeners already see
		// the copy.
		Global.tempEnergy = Global.PlayerEnergy;
		EventHandler.SharedInstance ().TriggerEvent (EventId.EVENT_PLAYER_PICKED_UP);

	}
}
