/*
 * Keeps the list of Player objects for a run and moves them through a small state machine driven
 * by events. The constructor builds one player of the selected type standing on a ride and
 * subscribes to falling, pick-up and game-over events. Init must then be called: it initialises
 * the players and enters PlayerOnScreen, the only state in which Update forwards to them. Falling
 * or game over destroys and removes every player, and a pick-up builds a fresh one and runs Init
 * again. Destroy tears the players down and unsubscribes.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerManager : EventListener
{
	private EPlayerManagerState m_eState;
	/// <summary>
	/// Players owned by the manager; each is destroyed here before removal, and the field is null
	/// after Destroy.
	/// </summary>
	private List<Player> m_pszPlayerList;

	public PlayerManager ()
	{
		m_eState = EPlayerManagerState.None;

		if (m_pszPlayerList == null) {
			m_pszPlayerList = new List<Player> ();
		}

		// The starting player is built the same way as on pick-up but is not initialised here, so
		// Init must run before it gets updates.
		Player player = new Player ();
		player.SetType (Main.m_eCurrentSelectedPlayerType);
		player.SetState (EPlayerState.StandingOnRide);
		m_pszPlayerList.Add (player);
		
		RegisterEvents ();
	}

	public void Init ()
	{
		if (m_pszPlayerList != null) {
			for (int i = 0; i < m_pszPlayerList.Count; i++) {
				m_pszPlayerList [i].Init ();
			}
		}
		
		// Entering PlayerOnScreen is what lets Update reach the players; the first call moves from
		// None, and calls from StateChange move from PlayerPickedUp.
		SetState (EPlayerManagerState.PlayerOnScreen);
	}
	
	public void Update ()
	{
		switch (m_eState) {
		case EPlayerManagerState.Idle:
			{
			}
			break;
		case EPlayerManagerState.PlayerOnScreen:
			{
				if (m_pszPlayerList != null) {
					for (int i = 0; i < m_pszPlayerList.Count; i++) {
						m_pszPlayerList [i].Update ();
					}
				}
			}
			break;
		}		
	}

	/// <summary>
	/// Destory all member variables.
	/// </summary>
	public void Destroy ()
	{
		if (m_pszPlayerList != null) {
			for (int i = 0; i < m_pszPlayerList.Count; i++) {
				m_pszPlayerList [i].Destroy ();
			}
		}

		m_pszPlayerList = null;
		UnRegisterEvents ();
	}
	
	/// <summary>
	/// Set's player manager state.
	/// </summary>
	/// <param name="state">State.</param>
	public void SetState (EPlayerManagerState state)
	{
		EPlayerManagerState prevState = m_eState;
		m_eState = state;
		// A request for the state already held is ignored, so EVENT_PLAYER_FALLING followed by
		// EVENT_GAME_OVER clears the list only once.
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
		case EPlayerManagerState.Idle:
			{
			}
			break;
		case EPlayerManagerState.PlayerFalled:
			{
				if (m_pszPlayerList != null) {
					for (int i = 0; i < m_pszPlayerList.Count; i++) {
						m_pszPlayerList [i].Destroy ();
						// The post-decrement steps i back so the element shifted into slot i is
						// not skipped; the loop ends with an empty list.
						m_pszPlayerList.RemoveAt (i--);
					}
				}
			}
			break;
		case EPlayerManagerState.PlayerPickedUp:
			{
				Player player = new Player ();
				player.SetType (Main.m_eCurrentSelectedPlayerType);
				player.SetState (EPlayerState.StandingOnRide);
				m_pszPlayerList.Add (player);

				// Init moves the state straight on to PlayerOnScreen, so a later pick-up event is
				// again a change and adds one more player to any still in the list.
				Init ();
			}
			break;
		}
	}
	
	
	#region IEventListener implementation
	
	/// <summary>
	/// Registers the events.
	/// </summary>
	public void RegisterEvents ()
	{
		EventHandler.SharedInstance ().AddListener (EventId.EVENT_PLAYER_FALLING, this);
		EventHandler.SharedInstance ().AddListener (EventId.EVENT_PLAYER_PICKED_UP, this);
		EventHandler.SharedInstance ().AddListener (EventId.EVENT_GAME_OVER, this);
	}
	
	/// <summary>
	/// Uns the register events.
	/// </summary>
	public void UnRegisterEvents ()
	{
		EventHandler.SharedInstance ().RemoveListener (EventId.EVENT_PLAYER_FALLING, this);
		EventHandler.SharedInstance ().RemoveListener (EventId.EVENT_PLAYER_PICKED_UP, this);
		EventHandler.SharedInstance ().RemoveListener (EventId.EVENT_GAME_OVER, this);
	}
	
	/// <summary>
	/// Events the handler call back.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="data">Data.</param>
	public void EventHandlerCallBack (EventId type, object data)
	{
		switch (type) {
		case EventId.EVENT_PLAYER_FALLING:
		case EventId.EVENT_GAME_OVER: 
			{
				SetState (EPlayerManagerState.PlayerFalled);
			}
			break;

		case EventId.EVENT_PLAYER_PICKED_UP: 
			{
				SetState (EPlayerManagerState.PlayerPickedUp);
			}
			break;
		}
	}
	
	#endregion
}
