using UnityEngine;

/// <summary>
/// Drives a level: builds the background, the hero, the enemies and the powerups, updates them
/// during play, and takes the game through pause, resume, fall and pick-up.
/// </summary>
public class LevelManager : EventListener
{
	#region Private Variables
	private ELevelManagerState m_eState;

	private BGManager m_ptrIBGManager;
	private PlayerManager m_ptrIPlayerManager;
	private PowerupManager m_ptrIPowerupManager;
	#endregion

	#region Public Functions
	public LevelManager()
	{
		m_eState = ELevelManagerState.None;
	}

	/// <summary>
	/// The hero is built before the enemies, which look up the "Player" object.
	/// </summary>
	public void Init()
	{
		m_ptrIBGManager = new BGManager();
		m_ptrIBGManager.Init();

		// The enemies hear of a pick-up before the hero it rebuilds: they set the energy back to
		// what the cutscene kept, and only then does the new hero pay the fall's cost.
		EnemyManager.Instance.RegisterEvents();

		m_ptrIPlayerManager = new PlayerManager();
		m_ptrIPlayerManager.Init();

		EnemyManager.Instance.Init();

		m_ptrIPowerupManager = new PowerupManager();

		RegisterEvents();
		SetState(ELevelManagerState.GamePlay);
	}

	public void Update()
	{
		switch (m_eState)
		{
		case ELevelManagerState.GamePlay:
		case ELevelManagerState.PlayerFalled:
			m_ptrIBGManager.Update();
			m_ptrIPlayerManager.Update();
			EnemyManager.Instance.Update();
			m_ptrIPowerupManager.Update();
			break;
		}
	}

	public void Destroy()
	{
		UnRegisterEvents();

		m_ptrIBGManager.Destroy();
		m_ptrIPlayerManager.Destroy();
		EnemyManager.Instance.Destroy();
		m_ptrIPowerupManager.Destroy();
	}

	public void SetState(ELevelManagerState state)
	{
		ELevelManagerState eOldState = m_eState;
		m_eState = state;

		if (eOldState != m_eState)
		{
			StateChange();
		}
	}
	#endregion

	#region Private Functions
	private void StateChange()
	{
		switch (m_eState)
		{
		case ELevelManagerState.ResumeGamePlay:
			// The hero, the ride and the background wait for this before they play on.
			EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_RESUME_GAMEPLAY, null);
			SetState(ELevelManagerState.GamePlay);
			break;

		case ELevelManagerState.PlayerPickedUp:
			SetState(ELevelManagerState.GamePlay);
			break;
		}
	}
	#endregion

	#region Event Handler Overrider Functions
	public void RegisterEvents()
	{
		EventHandler.SharedInstance().AddListener(EventId.EVENT_GAME_PAUSE, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_RESUME, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_PLAYER_FALLING, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_PLAYER_PICKED_UP, this);
	}

	public void UnRegisterEvents()
	{
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_GAME_PAUSE, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_RESUME, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_PLAYER_FALLING, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_PLAYER_PICKED_UP, this);
	}

	public void EventHandlerCallBack(EventId type, object data)
	{
		switch (type)
		{
		case EventId.EVENT_GAME_PAUSE:
			SetState(ELevelManagerState.Paused);
			break;

		case EventId.EVENT_RESUME:
			SetState(ELevelManagerState.ResumeGamePlay);
			break;

		case EventId.EVENT_PLAYER_FALLING:
			SetState(ELevelManagerState.PlayerFalled);
			break;

		case EventId.EVENT_PLAYER_PICKED_UP:
			SetState(ELevelManagerState.PlayerPickedUp);
			break;
		}
	}
	#endregion
}
