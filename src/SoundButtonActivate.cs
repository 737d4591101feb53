using UnityEngine;

public class SoundButtonActivate : MonoBehaviour 
{
	public GameObject offButton;
	public GameObject onButton;

	void OnEnable ()
	{
		ButtonsSetup ();
	}

	/// <summary>
	/// The visible button offers the opposite of the current state, matching the handlers in
	/// InGameUIControllerMenu.
	/// </summary>
	void ButtonsSetup()
	{
		//if the game sound is on
		if(Main.g_bSoundOn)
		{
			//set the off button on
			offButton.SetActive(true);
			//set the on button off
			onButton.SetActive(false);
		}
		else
		{
			//set the off button off
			offButton.SetActive(false);
			//set the on button on
			onButton.SetActive(true);
		}
	}

}
