/*
 * Drives the in-game pause, game-over and sound controls. Escape and loss of window focus both
 * lead to OnClickPause, which freezes Time.timeScale, raises EVENT_GAME_PAUSE and shows the pause
 * panel. OnClickResume undoes each of these steps. Quit and Next raise EVENT_QUIT_GAME and start a
 * white camera fade. The sound buttons write the preference, swap which button is visible and set
 * the mute flag on every AudioSource found. A game-over event sets m_bGameOver, and that flag
 * stops focus changes from pausing.
 */
using UnityEngine;

public class InGameUIControllerMenu : MonoBehaviour, EventListener 
{
	public UIPanel				m_UIpanelPause;
	public UIPanel				m_UIgameOverpanel;

	public GameObject			m_ptrSoundOn;
	public GameObject			m_ptrSoundOff;

	/// <summary>
	/// Set only by the game-over event; it keeps OnApplicationFocus from opening the pause panel
	/// over the end screen.
	/// </summary>
	bool	m_bGameOver;

	// Use this for initialization
	void	Start ()
	{		
		m_bGameOver = false;
		RegisterEvents();
	}

	/// <summary>
	/// The listeners go with the scene that holds this menu.
	/// </summary>
	void	OnDestroy()
	{
		m_bGameOver = false;
		UnRegisterEvents();
	}
	
	// Update is called once per frame
	void	Update ()
	{
		PanelChange();
	}

	void	PanelChange()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(!m_UIpanelPause.gameObject.activeSelf)
			{
				// Escape does not open the pause panel while the game-over panel is showing or
				// after the player has fallen.
				if(!m_UIgameOverpanel.gameObject.activeSelf && !Global.IsPlayerFalled)
				{
					OnClickPause();
				}
			}
			else
			{
				OnClickResume();
			}
		}
	}

	/// <summary>
	/// This runs on both focus gain and focus loss, and the argument is not read. Any focus change
	/// in scene index 1 pauses the game unless the player has fallen or the game is over.
	/// </summary>
	void	OnApplicationFocus(bool pauseStatus)
	{
		if(Application.loadedLevel == 1 && !Global.IsPlayerFalled && !m_bGameOver)
		{
			// Get that pause going
			OnClickPause();
		}
	}
	
	public void OnClickPause()
	{
		// Freeze the game			
		Time.timeScale = 0f;

		EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_GAME_PAUSE, null);

		//show the pause panel
		ShowPanel(m_UIpanelPause, true);
	}

	void	ShowPanel(UIPanel panel, bool show)
	{
		panel.gameObject.SetActive(show);
	}
	
	public void OnClickResume()
	{
		// Unfreeze the game
		Time.timeScale = 1f;
		
		ShowPanel(m_UIpanelPause, false);

		EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_RESUME, null);

		CameraFade.StartAlphaFade(Color.white, true, 0.75f);
	}

	public void OnClickQuitGame()
	{
		// Time is restored before the quit event so that a scaled clock left at zero by the pause
		// does not carry into what follows.
		Time.timeScale = 1f;
		
		EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_QUIT_GAME, null);
		
		CameraFade.StartAlphaFade(Color.white, true, 0.75f);
	}
	
	public void OnClickSoundOff()
	{
		Main.g_bSoundOn = false;
		// The stored preference uses 1 for sound off and 0 for sound on.
		PlayerPrefs.SetInt("FionaSound", 1);

		// Turning sound off hides the Off button and shows the On button, so only the action still
		// available is visible.
		m_ptrSoundOff.SetActive(false);
		m_ptrSoundOn.SetActive(true);
		
		AudioSource[] sounds = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
		for(int i = 0; i < sounds.Length; i++)
		{
			sounds[i].mute = !Main.g_bSoundOn;
		}
	}
	
	public void OnClickSoundOn()
	{
		Main.g_bSoundOn = true;
		PlayerPrefs.SetInt("FionaSound", 0);
		
		m_ptrSoundOn.SetActive(false);
		m_ptrSoundOff.SetActive(true);
		
		AudioSource[] sounds = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
		for(int i = 0; i < sounds.Length; i++)
		{
			sounds[i].mute = !Main.g_bSoundOn;
		}
	}

	public void	OnClickNext()
	{
		EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_QUIT_GAME, null);
		
		// Sets a static flag on the menu controller so that the shop opens after the quit.
		UIControllerMenu.g_bOpenShop = true;
		
		CameraFade.StartAlphaFade(Color.white, true, 0.75f);
	}
	
	public void RegisterEvents()
	{
		EventHandler.SharedInstance().AddListener(EventId.EVENT_START_GAME, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_GAME_OVER, this);
	}
	
	public void UnRegisterEvents()
	{
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_START_GAME, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_GAME_OVER, this);
	}
	
	public void EventHandlerCallBack(EventId type, object data)
	{
		switch(type)
		{
			// Game start needs no handling here.
			case EventId.EVENT_START_GAME:
				break;
			case EventId.EVENT_GAME_OVER:
				m_bGameOver = true;
				break;
		}
	}
}
