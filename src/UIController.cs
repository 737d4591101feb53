/*
 * Tracks which UI screen is active through one shared, event-driven state machine and owns the
 * in-game HUD. Screen events set the state through SetState, which runs StateChange only on a real
 * change. Entering Hud creates and initialises a HUDController, and Update forwards to it only
 * while in Hud. Returning to the main menu, quitting the game or calling Destroy tears the HUD
 * down. The game mode comes from the selected player type or from event data.
 */
using UnityEngine;

public sealed class UIController : EventListener
{
	private EUIState m_eState;
	private EGameMode m_eGameMode;
	private HUDController m_ptrIGameHud;

	/// <summary>
	/// The instance.
	/// </summary>
	private static readonly UIController instance = new UIController();
	
	/// <summary>
	/// Initializes a new instance of the <see cref="UIController"/> class.
	/// </summary>
	public UIController ()
	{
		m_eState = EUIState.None;
		m_eGameMode = EGameMode.Fionna;
		
		RegisterEvents ();
	}
	
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static UIController Instance {
		get {
			return instance;
		}
	}

	/// <summary>
	/// Initializes the object.
	/// </summary>
	public void Init ()
	{
		// Resets the state without going through SetState, so no StateChange runs and any existing
		// HUD is kept; a following SetState(Hud) reuses it.
		m_eState = EUIState.None;
		m_eGameMode = EGameMode.Fionna;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update ()
	{
		switch (m_eState) {
		case EUIState.Idle:
			{
			}
			break;

		case EUIState.MainMenu:
			{
			}
			break;

		case EUIState.DetailedMenu:
			{
			}
			break;

		case EUIState.Instructions:
			{
			}
			break;

		case EUIState.Settings:
			{
			}
			break;

		case EUIState.Credits:
			{
			}
			break;

		case EUIState.Story:
			{
			}
			break;

		case EUIState.Shop:
			{
			}
			break;

		case EUIState.Hud:
			{
				// The HUD can be null while in Hud, after EVENT_QUIT_GAME has destroyed it.
				if (m_ptrIGameHud != null) {
					m_ptrIGameHud.Update ();
				}
			}
			break;

		case EUIState.GameOver:
			{
			}
			break;
		}
	}

	/// <summary>
	/// Destroy this instance.
	/// </summary>
	public void Destroy ()
	{
		if (m_ptrIGameHud != null) {
			m_ptrIGameHud.Destroy ();
			// The field is cleared so later state changes and Update do not touch the destroyed
			// HUD.
			m_ptrIGameHud = null;
		}

		UnRegisterEvents ();
	}

	#region IEventListener implementation

	/// <summary>
	/// Registers the events.
	/// </summary>
	public void RegisterEvents ()
	{
		EventHandler.SharedInstance ().AddListener (EventId.EVENT_SHOW_MAIN_MENU, this);
		EventHandler.SharedInstance ().AddListener (EventId.EVENT_GAME_MODE_CHANGED, this);
		EventHandler.SharedInstance ().AddListener (EventId.EVENT_SHOW_MENU, this);
		EventHandler.SharedInstance ().AddListener (EventId.EVENT_CLOSE_MENU, this);
		EventHandler.SharedInstance ().AddListener (EventId.EVENT_SHOW_STORY, this);
		EventHandler.SharedInstance ().AddListener (EventId.EVENT_SHOW_HUD, this);
		EventHandler.SharedInstance ().AddListener (EventId.EVENT_QUIT_GAME, this);
	}

	/// <summary>
	/// Uns the register events.
	/// </summary>
	public void UnRegisterEvents ()
	{
		EventHandler.SharedInstance ().RemoveListener (EventId.EVENT_SHOW_MAIN_MENU, this);
		EventHandler.SharedInstance ().RemoveListener (EventId.EVENT_GAME_MODE_CHANGED, this);
		EventHandler.SharedInstance ().RemoveListener (EventId.EVENT_SHOW_MENU, this);
		EventHandler.SharedInstance ().RemoveListener (EventId.EVENT_CLOSE_MENU, this);
		EventHandler.SharedInstance ().RemoveListener (EventId.EVENT_SHOW_STORY, this);
		EventHandler.SharedInstance ().RemoveListener (EventId.EVENT_SHOW_HUD, this);
		EventHandler.SharedInstance ().RemoveListener (EventId.EVENT_QUIT_GAME, this);
	}

	/// <summary>
	/// Events the handler call back.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="data">Data.</param>
	public void EventHandlerCallBack (EventId type, object data)
	{
		switch (type) {
		case EventId.EVENT_SHOW_MAIN_MENU:
			{
				// Any player type other than Fionna maps to Finn mode.
				if (Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna) {
					m_eGameMode = EGameMode.Fionna;
				} else {
					m_eGameMode = EGameMode.Finn;
				}

				SetState (EUIState.MainMenu);
			}
			break;

		case EventId.EVENT_GAME_MODE_CHANGED:
			{
				if (data != null) {
					// Null data leaves the mode unchanged; otherwise the boxed value is unboxed as
					// int and cast to EGameMode.
					m_eGameMode = (EGameMode)(int)data;
				}
			}
			break;

		case EventId.EVENT_SHOW_MENU:
			{
				SetState (EUIState.DetailedMenu);
			}
			break;

		case EventId.EVENT_CLOSE_MENU:
			{
				SetState (EUIState.MainMenu);
			}
			break;

		case EventId.EVENT_SHOW_STORY:
			{
				SetState (EUIState.Story);
			}
			break;

		case EventId.EVENT_SHOW_HUD:
			{
				SetState (EUIState.Hud);
			}
			break;

		case EventId.EVENT_QUIT_GAME:
			{
				// Only the HUD is torn down and the state is left as is. If the state is still
				// Hud, a later EVENT_SHOW_HUD asks for the unchanged state and creates no new HUD.
				if (m_ptrIGameHud != null) {
					m_ptrIGameHud.Destroy ();
					m_ptrIGameHud = null;
				}
			}
			break;
		}
	}

	#endregion

	#region Private Methods

	/// <summary>
	/// Sets the state.
	/// </summary>
	/// <param name="state">State.</param>
	public void SetState (EUIState state)
	{
		EUIState prevState = m_eState;
		m_eState = state;
		// Asking for the current state does nothing, so EVENT_CLOSE_MENU while already on MainMenu
		// does not rerun the HUD teardown.
		if (prevState != m_eState) {
			StateChange ();
		}
	}

	/// <summary>
	/// Handles the state.
	/// </summary>
	private void StateChange ()
	{
		switch (m_eState) {
		case EUIState.Idle:
			{

			}
			break;

		case EUIState.MainMenu:
			{
				// Leaving gameplay for the main menu frees the HUD.
				if (m_ptrIGameHud != null) {
					m_ptrIGameHud.Destroy ();
					m_ptrIGameHud = null;
				}
			}
			break;

		case EUIState.DetailedMenu:
			{
			}
			break;

		case EUIState.Instructions:
			{
			}
			break;

		case EUIState.Settings:
			{
			}
			break;

		case EUIState.Credits:
			{
			}
			break;

		case EUIState.Story:
			{
			}
			break;

		case EUIState.Shop:
			{
			}
			break;

		case EUIState.Hud:
			{
				// The null check keeps a single HUD: an existing one, such as one kept through
				// Init, is reused rather than replaced.
				if (m_ptrIGameHud == null) {
					m_ptrIGameHud = new HUDController ();
					m_ptrIGameHud.Init ();
				}
			}
			break;

		case EUIState.GameOver:
			{
			}
			break;
		}
	}

	public EUIState GetState ()
	{
		return m_eState;
	}

	#endregion
}
