/*
 * Loads a scene by build index in a coroutine and, while it loads, OnGUI draws a full-screen image
 * with a progress bar; showLoader and async tell OnGUI when and what to draw.
 */
using UnityEngine;
using System.Collections;

public class AsynchrounousLoader : MonoBehaviour {

	private AsyncOperation async;
	private bool showLoader = false;
	private Texture2D LoaderImage;
	private Texture2D SeekBarOutline;
	private Texture2D SeekBarFiller;

	// Use this for initialization
	void Start () 
	{
		LoaderImage 	= (Texture2D)Resources.Load("Textures/loadingImage");
		SeekBarOutline 	= (Texture2D)Resources.Load("Textures/SeekBarOutline");
		SeekBarFiller 	= (Texture2D)Resources.Load("Textures/SeekBarFiller");
	}

	public void LoadLevel(int sceneNumber)
	{
		StartCoroutine(LoadLevelAsynchronously(sceneNumber));
	}

	IEnumerator LoadLevelAsynchronously(int sceneNumber)
	{
		showLoader = true;
		async = Application.LoadLevelAsync(sceneNumber); // load level asynchronously
		yield return async; // wait for loading to complete
		showLoader = false;
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI()
	{
		if(showLoader && async != null)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), LoaderImage);
			GUI.DrawTexture(new Rect(325, 600, 600, 25), SeekBarOutline);
			// The filler scales the 600-pixel outline width by progress, so progress 0.5 gives a
			// 300-pixel bar; all coordinates are fixed pixels.
			GUI.DrawTexture(new Rect(325, 600, (600 * async.progress), 25), SeekBarFiller);
		}
	}

}
