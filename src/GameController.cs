/*
 * Wraps a LevelManager and updates it only while the scene controller reports the game scene. Init
 * and Destroy pass straight through, and the event hooks do nothing.
 */
using System;
using UnityEngine;

public class GameController : EventListener {
	private LevelManager m_ptrILevelManager;

	private GameObject newObject;

	public GameController() {

		m_ptrILevelManager = new LevelManager();

		RegisterEvents ();
	}

	public void Update() {
		if (Main.m_ptrISceneController.GetCurrentSceneID ().Equals(SceneID.SCENE_GAME)) {
			m_ptrILevelManager.Update ();
		}
	}

	//Init
	public void Init() {
		m_ptrILevelManager.Init();
	}

	//Destroy
	public void Destroy(){
		// The manager is nulled after being destroyed, so a second Destroy skips it.
		if(m_ptrILevelManager != null){
			m_ptrILevelManager.Destroy();
			m_ptrILevelManager = null;
		}

		UnRegisterEvents ();
	}

	//Register Events
	public void RegisterEvents() {
	}
	
	//Unregister Evnets
	public void UnRegisterEvents() {
	}

	//Event Call Back
	public void EventHandlerCallBack(EventId type, object data) {
		switch(type)
		{
		case EventId.EVENT_START_GAME:
		{
			break;
		}
		
		}
	}
}
