/*
 * Acts as the game driver that persists across scenes. Start creates the input, scene and UI
 * controllers and switches to the menu scene. Each frame it updates those controllers, the game
 * controller while the game scene is current, and AnimationManager, then follows landscape
 * orientation. The first game-scene load creates a GameController. Start and quit events switch
 * scenes, and quit also discards the game controller.
 */
using UnityEngine;

public class Main : MonoBehaviour, EventListener 
{
	#region Private Variables
	public enum EState
	{
		EVENT_FIRST = 0,
	}
	
	private bool 				m_pauseGame 							= false;
	private float 				m_fSplashScreenTimer;
	private bool 				m_bIsPaused;
	private static bool 		created 								= false;
	
	public static SceneController 		m_ptrISceneController;
	
	private InputController 			m_ptrIInputController;
	private GameController 				m_ptrIGameController;
	private UIController 				m_ptrIUIController;
	
	private EState						m_eState;

	private int 						maxFrameRate = 60;
 
	#endregion

	#region STATIC Variables
	public static bool					g_bSoundOn;
	/// <summary>
	/// BGManager's constructor reads this to pick its background prefab; Start sets it to Fionna.
	/// </summary>
	public static EPlayerType 			m_eCurrentSelectedPlayerType;
	#endregion

	#region Unity Functions
	void Awake ()
	{
		/// Init indtances..
		Init();
	}
	
	// Use this for initialization
	void Start () 
	{
		Application.targetFrameRate = maxFrameRate;
		
		m_eCurrentSelectedPlayerType = EPlayerType.Fionna;
		
		// EVENT_FIRST goes out before Main registers its own listeners, so Main never receives it.
		// StartLevel must run before SwitchScene because it may be what creates the scene
		// controller.
		EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_FIRST, this);
		StartLevel();
		
		m_ptrISceneController.SwitchScene(SceneID.SCENE_MENU);
		
		m_eState = EState.EVENT_FIRST;
		
		RegisterEvents();
	}

	public void StartLevel()
	{
		// Each controller is created only if it is missing; the scene controller is static, so an
		// existing one is reused.
		if (m_ptrIInputController == null)
		{
			m_ptrIInputController = new InputController ();
		}
		
		if (m_ptrISceneController == null)
		{
			m_ptrISceneController = new SceneController ();
		}
		
		if (m_ptrIUIController == null)
		{
			m_ptrIUIController = UIController.Instance;
		}
	}
	
	// Update is called once per frame
	void Update() 
	{ 
		if(!m_pauseGame)
		{
			if(m_ptrIInputController != null)
			{
				m_ptrIInputController.Update();
			}

			if(m_ptrIUIController != null)
			{
				m_ptrIUIController.Update();
			}
			
			UpdateScene();
		
			AnimationManager.Update();
		}

		// Orientation is followed even while paused.
		CheckandUpdateorientation();
	}
	#endregion
	
	#region Public Functions
	void	UpdateScene()
	{
		if(m_ptrISceneController != null)
		{
			SceneID eSceneID = m_ptrISceneController.GetCurrentSceneID();
			
			switch(eSceneID)
			{
			case SceneID.SCENE_GAME:
				if(m_ptrIGameController != null)
				{
					m_ptrIGameController.Update();
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// The screen follows the device into either landscape orientation.
	/// </summary>
	void CheckandUpdateorientation()
	{
		DeviceOrientation device = Input.deviceOrientation;
		
		// Face-up, face-down and portrait readings change nothing, so the screen keeps its last
		// landscape side.
		if(device == DeviceOrientation.LandscapeLeft)
		{
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		else if(device == DeviceOrientation.LandscapeRight)
		{
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}
	}
  	
	void OnLevelWasLoaded(int level)
	{
		// The build index is cast directly, so SceneID values must equal the scenes' build
		// indexes.
		SceneID eSceneID = (SceneID)level;

		switch(eSceneID)
		{
		case SceneID.SCENE_MENU:
			EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_SHOW_MAIN_MENU,null);
			break;

		case SceneID.SCENE_GAME:
			// Reloading the game scene while a controller exists reuses it; the HUD event fires
			// only when a new controller is made.
			if(m_ptrIGameController ==  null) 
			{
				EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_SHOW_HUD,null);
				m_ptrIGameController = new GameController();
				m_ptrIGameController.Init();
			}
			break;
		}

		m_ptrISceneController.OnLoadComplete(eSceneID);
	}
	
	// Destroy Main Driver and all its references..
	public void Destroy()
	{
		// Unlike OnDestroy, this checks nothing for null, so it needs all three controllers,
		// including the game controller that exists only after a game-scene load.
		m_ptrIGameController.Destroy();
		m_ptrIInputController.Destroy();
		m_ptrISceneController.Destroy();
		UnRegisterEvents();
	}
	#endregion

	#region Private Functions
	void Init()
	{
		// created is static, so only the first Main calls DontDestroyOnLoad.
		if(!created)
		{
			// Flag that we have one
			created = true;
			// Make sure we don't destroy it between scenes
			DontDestroyOnLoad(this.gameObject);
		}
		
		if (m_ptrIGameController != null)
		{
			m_ptrIGameController.Init	();
		}
	}
	
	void OnDestroy()
	{
		if(m_ptrIGameController != null)
		{
			m_ptrIGameController.Destroy();
		}
		
		if(m_ptrISceneController != null)
		{
			m_ptrISceneController.Destroy();
		}
		
		if(m_ptrIInputController != null)
		{
			m_ptrIInputController.Destroy();
		}
		
		UnRegisterEvents();
	}
	
	public void SetState(EState state) 
	{
		EState eOldState = m_eState;
		m_eState = state;
		
		if (eOldState != m_eState)
		{
			StateChange();
		}
	}
	
	void StateChange()
	{
		EState eState = m_eState;
		
		switch (eState)
		{
		case EState.EVENT_FIRST:
			
			break;
			
		}
	}
	#endregion
	
	#region Event Handler Overrider Functions
	public void RegisterEvents()
	{ 
		EventHandler.SharedInstance().AddListener(EventId.EVENT_START_GAME, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_QUIT_GAME, this);
	}
	
	public void UnRegisterEvents()
	{
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_START_GAME, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_QUIT_GAME, this);
	}
	
	public void EventHandlerCallBack(EventId type, object data)
	{
		switch(type)
		{
		
		case EventId.EVENT_START_GAME:
			m_ptrISceneController.SwitchScene(SceneID.SCENE_GAME);
			break;
		
		case EventId.EVENT_QUIT_GAME:
			// Clearing the reference lets the next game-scene load build a fresh GameController.
			if(m_ptrIGameController != null)
			{
				m_ptrIGameController.Destroy();
				m_ptrIGameController = null;
			}
			
			m_ptrISceneController.SwitchScene(SceneID.SCENE_MENU);
			break;
		}
	}
	#endregion
	
}
