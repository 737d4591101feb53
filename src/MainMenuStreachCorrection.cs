using UnityEngine;

public class MainMenuStreachCorrection : MonoBehaviour 
{
	// Use this for initialization
	void Awake () 
	{
		// A 1.5 to 1.7 aspect ratio, for example 1920 x 1080 = 1.78, falls outside and uses -130;
		// 1280 x 800 = 1.6 uses -120.
		if((Screen.width / (float)Screen.height) > 1.5f && (Screen.width / (float)Screen.height) < 1.7f)
		{
			//set my modeled position
			gameObject.transform.localPosition = new Vector3(-120f, -25f, 0f);
		}
		else
		{
			// set modeled position
			gameObject.transform.localPosition = new Vector3(-130f, -25f, 0f);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
