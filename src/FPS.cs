/*
 * Shows a smoothed frame time and frame rate in the top-left corner; Update averages and OnGUI
 * draws.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{
	#region Private Variables
	private float 			deltaTime;
	#endregion
	
	#region Unity Functions
	// Update is called once per frame
	void Update ()
	{
		// Each frame moves the average 10% toward the latest frame time: 0.016 and then a 0.026
		// frame give 0.017.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}
	
	void OnGUI()
	{
		int w = Screen.width;
		int h = Screen.height;
		 
		GUIStyle style = new GUIStyle();
		 
		Rect rect = new Rect(0, 0, w, h * 2 / 50);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = h * 2 / 50;
		style.normal.textColor = new Color (0.0f, 0.0f, 0.5f, 1.0f);
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		GUI.Label(rect, text, style);
	}
	#endregion
}
