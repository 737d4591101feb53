/*
 * Runs the same three-step cut-scene chain for the Finn prefabs and tags. Enabling the component
 * shrinks the main camera's far clip plane to 1.
 */
using UnityEngine;

public class CutSceneAnimForCamFinn : MonoBehaviour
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
	/// Each end callback loads and spawns the next Finn prefab from Resources.
	/// </summary>
	public void OnFinnAnimationOneEnd ()
	{
		Object cutSceneTwo = Resources.Load ("Prefabs/CutScenes/FinnCutSceneTwo");
		GameObject finnCutScene =	Object.Instantiate( cutSceneTwo ) as GameObject;
	}

	public void OnFinnAnimationTwoEnd ()
	{
		Object cutSceneThree = Resources.Load ("Prefabs/CutScenes/FinnCutSceneThree");
		GameObject finnCutScene =	Object.Instantiate( cutSceneThree ) as GameObject;
	}

	/// <summary>
	/// The third callback destroys the three Finn scenes by tag, restores the far clip to 1000,
	/// reactivates the camera, copies PlayerEnergy into tempEnergy, and then raises
	/// player-picked-up.
	/// </summary>
	public void OnFinnAnimationThreeEnd ()
	{					
		Destroy (GameObject.FindWithTag ("FinnCutSceneOne"));
		Destroy (GameObject.FindWithTag ("FinnCutSceneTwo"));
		Destroy (GameObject.FindWithTag ("FinnCutSceneThree"));

		GameObject camera = GameObject.FindWithTag ("MainCamera");
		camera.camera.farClipPlane = 1000;
		camera.SetActive (true);
		camera.SetActive (true);
		Global.tempEnergy = Global.PlayerEnergy;
		EventHandler.SharedInstance ().TriggerEvent (EventId.EVENT_PLAYER_PICKED_UP);
	}
}
