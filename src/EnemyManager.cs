/*
 * Spawns, scrolls and removes the enemies of a side-scrolling run as a singleton event listener.
 * Each Update moves a shared root object at a speed that player events set, updates every enemy,
 * counts down a freeze, and culls enemies that left the screen or died. It then places the next
 * enemy once a timer and an on-screen cap allow it. Waves are picked by difficulty phase from a
 * table built in the constructor and expanded into a list of type ids that PlaceEnemy reads from
 * the end, one entry per placement. Init must run before Update, and Destroy followed by Init
 * re-registers events and restarts placement.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class EnemyManager : EventListener {
	//Member Variables
	private EEnemyManagerState m_eState; 
	/// <summary>
	/// Live enemies. Update, RemoveEnemy and StateChange walk this list; Destroy sets it to null
	/// until Init rebuilds it.
	/// </summary>
	public List<Enemy> m_pszEnemyList;
	/// <summary>
	/// Seconds since the last placement. PlaceEnemy resets it and Update compares it against
	/// nextEnemyGenerationTime.
	/// </summary>
	private float currentGenerationTime = 0.0f;
	private float nextEnemyGenerationTime = Const.ENEMY_NEXT_GENERATION_MAX_TIME;
	/// <summary>
	/// Distance the root must scroll between placements, added to enemySpacing in PlaceEnemy.
	/// StateChange switches it between the idle gap and the attack gap.
	/// </summary>
	private float nextEnemyGenerationGap = Const.ENEMY_TO_ENEMY_GENERATION_GAP;
	
	/// <summary>
	/// Entries of the current wave still to place. It also serves as one past the index of the next
	/// entry in m_pszWave, and 0 makes PlaceEnemy pick a new wave.
	/// </summary>
	private int enemyTotalGeneratedCount = 0;
	
	/// <summary>
	/// Last enemy placed in the current wave; the next one starts from its y. It is null at the
	/// start of a wave.
	/// </summary>
	private Enemy prevEnemySpawned = null;
	
	/// <summary>
	/// Type ids of the current wave, one per placement, read from the back.
	/// </summary>
	private List<int> m_pszWave;
	private string currentGeneratingEnemyName;
	private EEnemyType currentGeneratingEnemyType = EEnemyType.None;
	/// <summary>
	/// Root scroll speed set by player events. It is copied into each enemy on creation and scaled
	/// for all enemies in updateXspeedForAllEnemies.
	/// </summary>
	public float xSpeed = Const.ROOT_OBJECT_X_SPEED_PLAYERRIDING;
	/// <summary>
	/// Root x at the last placement, the origin of PlaceEnemy's distance gate.
	/// </summary>
	private float rootXvalueEG;
	/// <summary>
	/// Multiplier for enemy speed in updateXspeedForAllEnemies. A value of 0 stops every enemy, and
	/// the attack event sets it from the swipe value and the player's x.
	/// </summary>
	private float attackMovePosX;
	/// <summary>
	/// Target the root lerps toward in the Move and MoveBackwards states.
	/// </summary>
	private Vector3 rootMovePosition;
	private int maxEnemyCountOnScreen = Const.MAX_ENEMY_ONSCREEN;
	private int enemyId = 0;
	/// <summary>
	/// Extra distance added both to the gate and to the spawn x beyond the camera's right edge.
	/// PlaceEnemy sets it to 100 after each placement, new waves lower it, and easy gum rows raise
	/// it to 400.
	/// </summary>
	private float enemySpacing = 0f;
	
	//Wave Settings
	private int goeasy = 2;
	/// <summary>
	/// Together with goeasy, this counts the easy waves and then the normal waves still to play
	/// before only hard waves are chosen. ResetGame rerolls both.
	/// </summary>
	private int gonormal = 5;
	/// <summary>
	/// SpawnEnemies reads only the lengths of these arrays, turning them into the id ranges 1..5,
	/// 11..18 and 31..41.
	/// </summary>
	private int[] m_aiEasyWaves= {1,2,3,4,5};
	private int[] m_aiNormalWaves = {11,12,13,14,15,16,17,18};
	private int[] m_aiHardWaves = {31,32,33,34,35,36,37,38,39,40,41};
	
	/// <summary>
	/// Maps a wave id, as a string, to a Hashtable of two type ids and two counts. setwave fills it
	/// once.
	/// </summary>
	private Hashtable m_pTypeCountCombination = new Hashtable();
	
	//Constructor
	public EnemyManager()
	{
		// These Find calls run when the static instance is first created, so the named objects
		// must already exist in the scene at that moment. Init repeats any lookup that came back
		// null.
		m_ptrTopFrozenObject = GameObject.Find("Powerup_Frozen_Top");
		m_ptrBottomFrozenObject = GameObject.Find("Powerup_Frozen_Bottom");
		m_ptrFreezeFadeObject = GameObject.Find("Powerup_Freeze_Fade");
		m_eState = EEnemyManagerState.None;
		if(m_pszEnemyList == null)
		{
			m_pszEnemyList = new List<Enemy>();
		}
		
		m_ptrRootEnemyObject = GameObject.Find("RootObject");
		if(m_ptrRootEnemyObject != null)
		{
			// Starting the gate origin at the root's current x means the PlaceEnemy call below
			// measures zero travel.
			rootXvalueEG = m_ptrRootEnemyObject.transform.position.x;
		}
		m_iEnemyDied = 0;
		m_bGameQuitted = false;
		
		// Arguments are wave id, first type, first count, second type and second count. A second
		// count of 0 makes the wave single-type. Ids must be unique, because Hashtable.Add throws
		// on a repeated key.
		setwave(1,1,10,0,0);
		setwave(2,3,10,0,0);
		setwave(3,5,10,0,0);
		setwave(4,14,1,0,0);
		setwave(5,15,1,0,0);
		
		
		setwave(11,5,10,6,2);
		setwave(12,1,10,3,8);
		setwave(13,3,10,2,5);
		setwave(14,5,10,9,3);
		setwave(15,6,12,0,0);
		setwave(16,16,12,0,0);
		setwave(17,14,6,15,6);
		setwave(18,17,12,0,0);
		
		
		setwave(31,6,12,7,3);
		setwave(32,5,20,7,3);
		setwave(33,1,20,4,1);
		setwave(34,2,10,4,1);
		setwave(35,9,12,10,2);
		setwave(36,11,10,0,0);
		setwave(37,9,12,11,2);
		setwave(38,3,12,12,3);
		setwave(39,11,8,13,2);
		setwave(40,17,12,18,2);
		setwave(41,17,12,19,2);
		
		m_pszWave = new List<int>();
		
		// PlaceEnemy needs m_pszWave and the wave table, so it comes after both. Because the root
		// has not moved yet, it places nothing unless nextEnemyGenerationGap is zero or negative.
		PlaceEnemy();
		RegisterEvents();
	}

	//Attributes
	private static readonly EnemyManager instance = new EnemyManager();
	
	//Properties
	public static EnemyManager Instance
	{
		get
		{
			return instance;
		}
	}
	
	public void ResetGame()
	{
		// Clearing the previous enemy and setting enemyTotalGeneratedCount to 0 makes the next
		// placement start a fresh wave at a random height.
		prevEnemySpawned = null;
		m_iEnemyPositionInWave = 0;
		m_bLineFormation = false;
		// Range with int bounds excludes the upper bound, so goeasy becomes 2 or 3 and gonormal
		// becomes 4 or 5.
		goeasy = UnityEngine.Random.Range(2,4);
		xSpeed = Const.ROOT_OBJECT_X_SPEED_PLAYERRIDING;
		attackMovePosX = 15;
		// This runs after xSpeed and attackMovePosX are set, so enemies receive the riding values.
		updateXspeedForAllEnemies();
		gonormal = UnityEngine.Random.Range(4,6);
		enemySpacing = 0;
		enemyTotalGeneratedCount = 0;
		// previousWave 0 matches no wave id, so the first pick is never rerolled.
		previousWave = 0;
		currentGenerationTime = 0.0f;
		currentWave = 0;
		m_iEnemyDied = 0;
		m_iFreezeTime = 0;
		
		m_pszWave.Clear();
	}
	
	public void Init()
	{
		ResetGame();
		// Forcing None first guarantees that SetState(Idle) below sees a change and runs
		// StateChange, which restores the idle generation gap.
		m_eState = EEnemyManagerState.None;
		if(m_pszEnemyList != null)
		{
			for(int iIndex = 0; iIndex < m_pszEnemyList.Count;iIndex++)
			{
				m_pszEnemyList[iIndex].Init();
			}
		}
		
		else if(m_pszEnemyList == null)
		{
			m_pszEnemyList = new List<Enemy>();
		}
		
		if(m_ptrRootEnemyObject == null)
		{
			m_ptrRootEnemyObject = GameObject.Find("RootObject");
			rootXvalueEG = m_ptrRootEnemyObject.transform.position.x;
		}
		
		if(m_ptrTopFrozenObject == null)
		{
			m_ptrTopFrozenObject = GameObject.Find("Powerup_Frozen_Top");
		}
		
		if(m_ptrBottomFrozenObject == null)
		{
			m_ptrBottomFrozenObject = GameObject.Find("Powerup_Frozen_Bottom");
		}
		
		if(m_ptrFreezeFadeObject == null)
		{
			m_ptrFreezeFadeObject = GameObject.Find("Powerup_Freeze_Fade");
		}
		
		// The player is looked up on every Init; the attack event reads its x.
		m_ptrPlayerObject = GameObject.Find("Player");
		
		m_iEnemyDied = 0;
		
		m_iFreezeTime = 0;
		ShowOrHideFrozenObject(false);
		
		SetState(EEnemyManagerState.Idle);
		
		// Destroy set this flag and unregistered events. Re-registering and placing here, after
		// the list exists, restarts a quit session.
		if(m_bGameQuitted)
		{
			m_bGameQuitted = false;
			PlaceEnemy();
			RegisterEvents();
		}
	}
    
    protected int Max(int a, int b)
    {
        return a > b ? a : b;
    }

	public void Update()
	{
		switch(m_eState)
		{
		case EEnemyManagerState.Idle:
		{
			// In Idle the root scrolls left at xSpeed units per second. For example, xSpeed 300
			// and a 0.02 s frame move it 6 units.
			GameObject ptrRootEnemy = m_ptrRootEnemyObject;
			Vector3 szPosition = ptrRootEnemy.transform.position;
			szPosition.x = szPosition.x - (xSpeed*Time.deltaTime);
			ptrRootEnemy.transform.position = szPosition;
			break;
		}
		case EEnemyManagerState.MoveBackwards:
		{
            GameObject ptrRootEnemy = m_ptrRootEnemyObject;
			Vector3 originalPoint = ptrRootEnemy.transform.localPosition;

			// Lerp clamps its factor to 0..1, so each frame closes that fraction of the remaining
			// distance. For example, dt 0.02 and xSpeed 40 give 0.4 in Move and 0.2 here.
			ptrRootEnemy.transform.position = Vector3.Lerp(originalPoint, rootMovePosition, Time.deltaTime*xSpeed*.5f);
			break;
		}
		case EEnemyManagerState.Move:
		{
            GameObject ptrRootEnemy = m_ptrRootEnemyObject;
			Vector3 originalPoint = ptrRootEnemy.transform.localPosition;

			ptrRootEnemy.transform.position = Vector3.Lerp(originalPoint, rootMovePosition, Time.deltaTime*xSpeed);
			break;
		}
		}
		if(m_pszEnemyList != null)
		{
			for(int iIndex = 0; iIndex < m_pszEnemyList.Count;iIndex++)
			{
				m_pszEnemyList[iIndex].Update();
			}
		}
		
		currentGenerationTime += Time.deltaTime;
		
		// The freeze counts down by one per Update call, so its length is in frames, not seconds.
		// Max keeps it from going below 0, and reaching 0 hides the frozen overlay.
		if(m_iFreezeTime > 0)
		{
			m_iFreezeTime = Max(0, m_iFreezeTime-1);
			
			if(m_iFreezeTime == 0)
			{
				ShowOrHideFrozenObject(false);
			}
		}
		
		// Culling before the cap check frees slots in the same frame.
		RemoveEnemy();

		// Both the timer and the on-screen cap must allow a placement, and PlaceEnemy then applies
		// its own distance gate.
		if(currentGenerationTime > nextEnemyGenerationTime &&
		   m_pszEnemyList.Count < maxEnemyCountOnScreen)
		{
			PlaceEnemy();
		}
	}
	
	public void Destroy()
	{
		if(m_pszEnemyList != null)
		{
			for(int iIndex = 0; iIndex < m_pszEnemyList.Count;iIndex++)
			{
				m_pszEnemyList[iIndex].Destroy();
			}
		}
		
		// The null list and the m_bGameQuitted flag tell Init to rebuild the list, re-register
		// events and place again.
		m_pszEnemyList = null;
		m_bGameQuitted = true;
		UnRegisterEvents();
	}
	
	public void SetState(EEnemyManagerState state)
	{
		EEnemyManagerState currentState = m_eState;
		m_eState = state;
		
		// StateChange runs only on a real change, so repeated events with the same state do
		// nothing.
		if(currentState != m_eState)
		{
			StateChange();
		}
	}
	
	private void StateChange()
	{
		switch(m_eState)
		{
		case EEnemyManagerState.Idle:
			nextEnemyGenerationGap = Const.ENEMY_TO_ENEMY_GENERATION_GAP;
			break;
		case EEnemyManagerState.Move:
			nextEnemyGenerationGap = Const.ENEMY_TO_ENEMY_ATTACK_GENERATION_GAP;
			break;
		case EEnemyManagerState.PlayerFalled:
			// This destroys and drops every enemy. RemoveAt(iIndex--) steps the index back, so
			// each enemy that shifts into the freed slot is still visited.
			if(m_pszEnemyList != null)
			{
				for(int iIndex = 0; iIndex < m_pszEnemyList.Count;iIndex++)
				{
					m_pszEnemyList[iIndex].Destroy();
					m_pszEnemyList.RemoveAt(iIndex--);
				}
			}
			break;
		case EEnemyManagerState.PlayerPickedUp:
			// This places an enemy, then reinitialises only if the player still has energy. Init
			// sets the state to Idle, which re-enters StateChange.
			PlaceEnemy();
			if (Global.PlayerEnergy > 0) {
				Init();
			}
			
			break;
		}
	}

	private void updateXspeedForAllEnemies()
	{
		if(m_pszEnemyList != null)
		{
			for(int iIndex = 0; iIndex < m_pszEnemyList.Count;iIndex++)
			{
				// Each enemy's speed becomes xSpeed times attackMovePosX times this frame's delta,
				// fixed at the moment of the call. Riding with attackMovePosX 15 gives
				// 15*xSpeed*dt, and an attackMovePosX of 0 gives 0.
				m_pszEnemyList[iIndex].xSpeed = xSpeed * attackMovePosX *Time.deltaTime;
			}
		}
	}

	//Remove Enemey
	private	void RemoveEnemy()
	{
		if(m_pszEnemyList != null && m_pszEnemyList.Count > 0)
		{
			for(int iIndex = 0; iIndex < m_pszEnemyList.Count;iIndex++)
			{
				Enemy pszEnemy = m_pszEnemyList[iIndex];
				Vector3 szPosition = pszEnemy.m_ptrGameObject.transform.position;
				// The cull line is the world x of a screen point at the margin fraction of screen
				// width plus 7 pixels, taken at the enemy's depth. Subtracting half the enemy's x
				// scale makes its centre travel that much further left before it is removed.
				float fCameraBounds = Helper.GetWorldPosForScreenPoint(new Vector3(Const.ENEMY_OUT_OF_SCREEN_MARGIN_X * Screen.width + 7f, 0, szPosition.z)).x;
				
				float fBounds = fCameraBounds - pszEnemy.m_ptrGameObject.transform.localScale.x / 2;
				
				//** Monsters fly off the screen
				if(szPosition.x < fBounds || pszEnemy.IsDead || pszEnemy.getEnemyState() == EEnemyState.TrappedByRide) {

					// Only an enemy that left the screen alive and untrapped plays the miss
					// animation and fires its event.
					if(!pszEnemy.IsDead && pszEnemy.getEnemyState() != EEnemyState.TrappedByRide && pszEnemy.getEnemyState() != EEnemyState.TrappedByShield)
					{
						OutOfScreenMissAnim(szPosition);
					}
					
					else if(pszEnemy.IsDead && pszEnemy.getEnemyState() != EEnemyState.TrappedByRide && 
					        pszEnemy.getEnemyState() != EEnemyState.TrappedByShield && !Global.LordPower && !Global.VampirePower) {
						// Deaths are counted only outside the two powers and the trapped states,
						// and they are counted on the singleton instance.
						Instance.m_iEnemyDied++;
					}
					
					pszEnemy.Destroy();
					// RemoveAt(iIndex--) ensures the element that shifts into this slot is checked
					// next.
					m_pszEnemyList.RemoveAt(iIndex--);
				}
			}
		}
	}
	
	// OUCH animation
	private void OutOfScreenMissAnim(Vector3 animPos)
	{
		GameObject enemyMissedAnimation = null;
		if(enemyMissedAnimation == null)
		{
			// A new prefab is loaded and instantiated on every miss.
			enemyMissedAnimation = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Attack/EnemyPassed")) as GameObject;
			Vector3 animLocation = Camera.main.WorldToViewportPoint (animPos);
			// The animation keeps the enemy's viewport height and depth but is pinned at 7.5% of
			// the screen width from the left edge.
			animLocation = Camera.main.ViewportToWorldPoint(new Vector3(0.075f, animLocation.y, animLocation.z));
			enemyMissedAnimation.transform.position = animLocation;
			enemyMissedAnimation.GetComponentInChildren<Animator> ().Play("PassedEnemy");
			// The event carries -5 as its data.
			EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_ENEMY_PASSED, -5);
		}
	}

	//Multiple Waves
	private void setwave(int WaveIntType, int TypeOne, int countOne, int TypeTwo, int countTwo) {
		//**** int to string, the wave table is keyed by strings
		string strType = WaveIntType.ToString();
		
		Hashtable pszWave = new Hashtable();
		pszWave.Add("TypesOne",TypeOne);
		pszWave.Add("TypesTwo",TypeTwo);
		
		pszWave.Add("CountOne", countOne);
		pszWave.Add("CountTwo", countTwo);
		
		// Hashtable.Add throws ArgumentException if this wave id was already added.
		m_pTypeCountCombination.Add(strType, pszWave);
	}
	
	private int getTotalEnemyCount(int currentWave) {
		string strType = currentWave.ToString();
		// The id must have been registered by setwave; an unknown id yields null and the next
		// indexer throws. Counts and types are stored as boxed ints, so these casts require
		// exactly that type.
		Hashtable currentWaveHash = (Hashtable)m_pTypeCountCombination[strType];
		int firstEnenyCount = (int)currentWaveHash["CountOne"];
		int secondEnenyCount = (int)currentWaveHash["CountTwo"];
		
		return firstEnenyCount + secondEnenyCount;
	}
	
	private int getFirstEnemyCount(int currentWave) {
		string strType = currentWave.ToString();
		Hashtable currentWaveHash = (Hashtable)m_pTypeCountCombination[strType];
		int firstEnenyCount = (int)currentWaveHash["CountOne"];
		
		return firstEnenyCount;
	}
	
	private int getSecondEnemyCount(int currentWave) {
		string strType = currentWave.ToString();
		Hashtable currentWaveHash = (Hashtable)m_pTypeCountCombination[strType];
		int secondEnenyCount = (int)currentWaveHash["CountTwo"];
		
		return secondEnenyCount;
	}

	private int getFirstEnemyType(int currentWave) {
		string strType = currentWave.ToString();
		Hashtable currentWaveHash = (Hashtable)m_pTypeCountCombination[strType];
		int firstEnemyType = (int)currentWaveHash["TypesOne"];
		
		return firstEnemyType;
	}
	
	private int getSecondEnemyType(int currentWave) {
		string strType = currentWave.ToString();
		Hashtable currentWaveHash = (Hashtable)m_pTypeCountCombination[strType];
		int secondEnemyType = (int)currentWaveHash["TypesTwo"];
		
		return secondEnemyType;
	}
	
	private void SpawnEnemies() {
		//*** Easy Level Enemies
		if (goeasy > 0) {
			
			goeasy--;
			do {
				// Line formation has a 75% chance for easy waves, against 40% for normal and 15%
				// for hard.
				m_bLineFormation = (UnityEngine.Random.Range(0,100) < 75) ? true : false;
				
				if (goeasy == 1) {
					// Waves 1..5 for easy waves, 3..5 when goeasy has reached 1.
					currentWave = UnityEngine.Random.Range(3, m_aiEasyWaves.Length + 1);
				}
				else {
					// Range(1,6) gives 1..5, matching the easy ids given to setwave.
					currentWave = UnityEngine.Random.Range(1, m_aiEasyWaves.Length + 1);
				}
					
				
				// This overrides the 100 that PlaceEnemy just set. The wave's first enemy spawns 1
				// unit past the camera edge, and the next gate needs only the gap plus 1.
				enemySpacing = 1f;
			} while (previousWave == currentWave);
			
		}
		
		//*** Normal waves (intermittent easy level)
		else if (gonormal > 0) {
			gonormal--;
			do {
				// Yields ids 11..18; the +10 and +30 offsets must match the ids given to setwave.
				currentWave = UnityEngine.Random.Range(1, m_aiNormalWaves.Length + 1) + 10;
			} while (previousWave == currentWave);
			
			m_bLineFormation = (UnityEngine.Random.Range(0,100) < 40) ? true : false;
			enemySpacing = 1f;
		}
		
		//***** Hard Level - main Waves
		else {
			
			do {
				
				// Range(1,12) plus 30 gives 31..41.
				currentWave = UnityEngine.Random.Range(1, m_aiHardWaves.Length + 1) + 30;//Hardest
			
			} while (previousWave == currentWave);
			
			m_bLineFormation = (UnityEngine.Random.Range(0,100) < 15) ? true : false; 
			// A value of 10 puts a hard wave's first enemy 10 units past the edge and lengthens
			// the next gate by the same amount.
			enemySpacing = 10f;
		}
		
		previousWave = currentWave;
		
		// The count is reset to the wave's full size and prevEnemySpawned is cleared, so placement
		// starts over at a random height.
		enemyTotalGeneratedCount = getTotalEnemyCount(currentWave);
		prevEnemySpawned = null;
		int secondEnemyCount = getSecondEnemyCount(currentWave);
		
		int secondEnemyPositionInCombination = 0;
		if(secondEnemyCount > 0)
		{
			// For wave 11 (10 and 2) total is 12, giving (12-2)/2 = 5 first-type entries before
			// each second-type one.
			secondEnemyPositionInCombination = (enemyTotalGeneratedCount - secondEnemyCount)/secondEnemyCount;
		}
		
		int firstEnemyType = getFirstEnemyType(currentWave);
		// PlaceEnemy reads this list from the end, so the last entry built here is placed first.
		// In wave 11 the second type therefore leads.
		m_pszWave.Clear();
		// The quotient is the first count divided by the second. It is 0 when there is no second
		// type, or when the first count is smaller than the second; every entry is then the first
		// type.
		if(secondEnemyPositionInCombination == 0)
		{
			for(int iIndex = 0; iIndex < enemyTotalGeneratedCount;iIndex++)
			{
				m_pszWave.Add(firstEnemyType);
			}
		}
		else {
			int secondEnemyType = getSecondEnemyType(currentWave);
			for(int i= 0; i<secondEnemyCount;i++)
			{
				// Wave 11: 2 groups of 5 first-type entries plus one second-type, 12 entries.
				for(int j = 0; j < secondEnemyPositionInCombination;j++)
				{
					m_pszWave.Add(firstEnemyType);
				}
				
				m_pszWave.Add(secondEnemyType);
			}
			// First-type entries the division left over, such as 2 of wave 12's 10, are added last.
			while(m_pszWave.Count < enemyTotalGeneratedCount)
			{
				m_pszWave.Add(firstEnemyType);
			}
		}
	}

	private void CreateEnemyData() {
		// enemyTotalGeneratedCount minus 1 indexes the last unplaced entry. For example, with 12
		// left it reads index 11.
		currentGeneratingEnemyType = (EEnemyType)m_pszWave[enemyTotalGeneratedCount-1];
		
		// Medium and big orange fairies are placed as small ones, and black fairies as red ones.
		if (currentGeneratingEnemyType == EEnemyType.OrangeFairiesMedium || currentGeneratingEnemyType == EEnemyType.OrangeFairiesBig) {
			currentGeneratingEnemyType = EEnemyType.OrangeFairiesSmall;
		}
		
		if (currentGeneratingEnemyType == EEnemyType.BlackFairies) {
			currentGeneratingEnemyType = EEnemyType.RedFairies;
		}
		
		// The type is mapped to an Enemy subclass name for reflection. A type with no case keeps
		// the name from the previous call.
		switch (currentGeneratingEnemyType) {
		case EEnemyType.GreenGum:
		case EEnemyType.YellowGum:
		case EEnemyType.RedGum:
			currentGeneratingEnemyName = "EnemyGum";
			break;
		case EEnemyType.Drones:
		case EEnemyType.NormalDrones:
		case EEnemyType.SmallDrones:
		case EEnemyType.BigDrones:
			currentGeneratingEnemyName = "EnemyDrones";
			break;
		case EEnemyType.BlueFairies:
		case EEnemyType.OrangeFairiesSmall:
		case EEnemyType.OrangeFairiesMedium:
		case EEnemyType.OrangeFairiesBig:
		case EEnemyType.RedFairies:
		case EEnemyType.BlackFairies:
			currentGeneratingEnemyName = "EnemyFairies";
			break;
		case EEnemyType.BirdOne:
			currentGeneratingEnemyName = "EnemyBird";
			break;
		case EEnemyType.BurgerOne:
		case EEnemyType.BurgerTwo:
			currentGeneratingEnemyName = "EnemyBurger";
			break;
		case EEnemyType.SmallBat:
		case EEnemyType.BigBat:
			currentGeneratingEnemyName = "EnemyBat";
			break;
		case EEnemyType.ButterflyOne:
		case EEnemyType.ButterflyTwo:
		case EEnemyType.ButterflyThree:
			currentGeneratingEnemyName = "EnemyButterfly";
			break;
		default:
			break;
		}
	}

	//Place Enemy at a Particular Position 
	private void PlaceEnemy()
	{
		GameObject ptrRootEnemy = m_ptrRootEnemyObject;
		Vector3 szPosition	= ptrRootEnemy.transform.position;
		
		// The root moves left, so its x falls and this difference grows with the distance
		// scrolled. For example, an origin of 0, the root at -130, a gap of 100 and spacing 20
		// pass the gate.
		float rootXChanged = (rootXvalueEG - szPosition.x);
		if (rootXChanged < nextEnemyGenerationGap+enemySpacing) {
			return;	
		}
		
		// This is set before SpawnEnemies, which may lower it for a new wave's first enemy. It is
		// then used below as the spawn x offset and kept for the next gate.
		enemySpacing = 100f;
		nextEnemyGenerationTime = Const.ENEMY_NEXT_GENERATION_MAX_TIME;
		currentGenerationTime = 0.0f;
		
		rootXvalueEG = szPosition.x;
		
		if (enemyTotalGeneratedCount == 0) {
			SpawnEnemies ();
		}
		
		CreateEnemyData();
		
		// Viewport point (1,0,0) is the camera's right edge, so enemies enter enemySpacing units
		// beyond it.
		Vector3 cameraPosition =
			Camera.main.ViewportToWorldPoint (new Vector3 (1, 0, 0));
		
		Vector3 szPositionNew = new Vector3(cameraPosition.x+enemySpacing, 0, 0);
		
		Vector3 size = Helper.GetWorldPosForScreenPoint(new Vector2(0, Screen.height));
		
		// Within a wave the height continues from the previous enemy; otherwise it is picked as
		// +100 or -100.
		if(prevEnemySpawned != null)
			size.y = prevEnemySpawned.m_ptrGameObject.transform.position.y;
		else
			size.y = (UnityEngine.Random.Range(0,100) < 50) ? -100 :  (100);
		
		Vector3 pos;
		pos.x = szPositionNew.x;
		pos.y = size.y;
		pos.z = -8;
		int offset = 0;
		// In the easy phase each gum entry becomes a row of eight gums 150 apart by offset, and
		// spacing 400 delays the next gate. enemyTotalGeneratedCount still drops by only one.
		if (currentGeneratingEnemyType == EEnemyType.GreenGum || currentGeneratingEnemyType == EEnemyType.YellowGum) {
			if (goeasy > 0) {
				for(int i = 0; i < 8; i++) {
					AddEnemyOnRootObjectAtPosition(pos, currentGeneratingEnemyType, currentGeneratingEnemyName, offset);
					offset += 150;
					enemySpacing = 400f;
				}
			} else {
				AddEnemyOnRootObjectAtPosition(pos, currentGeneratingEnemyType, currentGeneratingEnemyName, offset);
			}
		} else {
			AddEnemyOnRootObjectAtPosition(pos, currentGeneratingEnemyType, currentGeneratingEnemyName, offset);
		}
		enemyTotalGeneratedCount--;
	}

	//Spawn Enemy
	public void AddEnemyOnRootObjectAtPosition(Vector3 enemyPosition, EEnemyType enemyType, string enemyClassName, int offset)
	{
		
		// The class name from CreateEnemyData must resolve through Type.GetType, and the new
		// object is cast to Enemy.
		Enemy pszEnemy = Activator.CreateInstance(Type.GetType(enemyClassName)) as Enemy;

		pszEnemy.SetType(enemyType);
		pszEnemy.SetState(EEnemyState.Idle);
		// The sprite is named by the running enemyId, which also becomes the enemy's ID.
		pszEnemy.m_ptrGameObject.GetComponent<OTSprite>().name = "" + enemyId;
		pszEnemy.xSpeed = xSpeed;
		pszEnemy.ID = enemyId;
		pszEnemy.InitialHelth = pszEnemy.Health;
		pszEnemy.m_ptrGameObject.layer = LayerMask.NameToLayer("Enemies");
		switch(enemyType)
		{
		// Gums keep their own position; only other types take the passed position.
		case EEnemyType.GreenGum:
		case EEnemyType.YellowGum:
			break;
		
		default:
			Vector3 szSpawnPosition = enemyPosition;
			// The height is nudged 40 up or down at random and returns to 0 once outside
			// -250..250. For example, 240 can become 280 and then 0.
			szSpawnPosition.y = (UnityEngine.Random.Range(0,100) < 50) ? szSpawnPosition.y + 40 :  szSpawnPosition.y - 40;
			szSpawnPosition.y = (szSpawnPosition.y < -250 || szSpawnPosition.y > 250)? 0 :  szSpawnPosition.y;
			pszEnemy.m_ptrGameObject.transform.position = szSpawnPosition;
			break;
		}
		m_pszEnemyList.Add(pszEnemy);

		GameObject ptrRootObject = GameObject.Find("RootObject");
		// Parenting to RootObject makes the enemy scroll with the root.
		pszEnemy.m_ptrGameObject.transform.parent = ptrRootObject.transform;
		
		prevEnemySpawned = pszEnemy;
		enemyId++;
		
		OTSprite pszOTrotSprite = pszEnemy.m_ptrGameObject.GetComponent<OTSprite>();
		pszEnemy.m_ptrOTSprite = pszOTrotSprite;
		// The sprite x is 1000 plus offset minus the root's x. For example, with the root at -500
		// and offset 150 it is 1650.
		pszOTrotSprite.position = new Vector2(-pszEnemy.m_ptrGameObject.transform.parent.position.x + 1000f + offset, pszEnemy.m_ptrGameObject.transform.position.y);
	
		pszEnemy.updateIdleStartPosition();
		pszEnemy.AddDestroyAnimations();
		
	}

	//Register Events
	public void RegisterEvents()
	{
		//**** Register All Events To Be Listened By EnemyManager ****//
		EventHandler.SharedInstance().AddListener(EventId.EVENT_PLAYER_IDLE, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_PLAYER_ATTACK, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_PLAYER_RIDING, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_PLAYER_FALLING, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_PLAYER_PICKED_UP, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_POWER_COLLECTED, this); 
		EventHandler.SharedInstance().AddListener(EventId.EVENT_POWERUP_LORD_PLAYER_SHOW, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_POWERUP_LORD_PLAYER_HIDE, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_GAME_OVER, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_OUT_OF_ENERGY, this);
		
	}
	
	//Unregister Event
	public void UnRegisterEvents()
	{
		//**** Unregister All Events Listened By EnemyManager ****//
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_PLAYER_IDLE, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_PLAYER_ATTACK, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_PLAYER_RIDING, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_PLAYER_FALLING, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_PLAYER_PICKED_UP, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_POWER_COLLECTED, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_POWERUP_LORD_PLAYER_SHOW, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_POWERUP_LORD_PLAYER_HIDE, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_GAME_OVER, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_OUT_OF_ENERGY, this);
	}
	
	//Event Call Back
	public void EventHandlerCallBack(EventId type, object data)
	{
		switch(type)
		{
			
		case EventId.EVENT_PLAYER_IDLE:
		case EventId.EVENT_OUT_OF_ENERGY:
		{
        	// Idle and out-of-energy both set the idle speed and zero attackMovePosX, which stops
        	// every enemy through updateXspeedForAllEnemies.
        	xSpeed = Const.ROOT_OBJECT_X_SPEED_PLAYERIDLE;
			attackMovePosX = 0;
			 updateXspeedForAllEnemies();
        	SetState(EEnemyManagerState.Idle);
			break;
		}
		case EventId.EVENT_PLAYER_ATTACK:
		{
			
			Hashtable hash = data as Hashtable;
			// The data must be a Hashtable whose "xValue" is a boxed float; any other type makes
			// the unboxing cast throw.
			float xValue = (float)hash["xValue"];
			
            GameObject ptrRootEnemy = m_ptrRootEnemyObject;
			Vector3 szPosition	= ptrRootEnemy.transform.position;
			attackMovePosX = xValue + m_ptrPlayerObject.transform.position.x/2;
			rootMovePosition = new Vector3(ptrRootEnemy.transform.position.x - (xValue), szPosition.y, szPosition.z);
			// A target within width/50 of 0 is pushed out to 12 or -12. For example, a width of
			// 1000 gives a band of 20, so 5 becomes 12 and -7 becomes -12.
			if(rootMovePosition.x < Screen.width/50f  && rootMovePosition.x > 0)
			{
				rootMovePosition.x = 12;
			}
			else if(rootMovePosition.x > - (Screen.width/50f)  && rootMovePosition.x < 0)
			{
				rootMovePosition.x = -12;
			}
		
			xSpeed = Const.ROOT_OBJECT_X_SPEED_PLAYERATTACK;
			 updateXspeedForAllEnemies();
			// The attack x's viewport position picks the move. At or left of 30%, the target
			// shifts right by width/2.5 and the root moves backwards. Between 30% and 40% the
			// state stays unchanged. Beyond 40%, the target shifts left and the root moves
			// forward; with a width of 1000 the shift is 400.
			if(Camera.main.WorldToViewportPoint(new Vector3(attackMovePosX, 0,0)).x <= .3f)
			{
				rootMovePosition = new Vector3(rootMovePosition.x + (Screen.width/2.5f),rootMovePosition.y,rootMovePosition.z);
				
				SetState(EEnemyManagerState.MoveBackwards);
			}
			else if(Camera.main.WorldToViewportPoint(new Vector3(attackMovePosX, 0,0)).x > .3f && Camera.main.WorldToViewportPoint(new Vector3(attackMovePosX, 0,0)).x <= .4f)
			{
				
			}
			else{
				
				rootMovePosition = new Vector3(rootMovePosition.x - (Screen.width/2.5f),rootMovePosition.y,rootMovePosition.z);		
				
				SetState(EEnemyManagerState.Move);
			}
			break;
		}
		case EventId.EVENT_PLAYER_RIDING:
		{
			xSpeed = Const.ROOT_OBJECT_X_SPEED_PLAYERRIDING;
			attackMovePosX = 15;
			 updateXspeedForAllEnemies();
			break;
		}
		case EventId.EVENT_POWERUP_LORD_PLAYER_SHOW:
		{
			xSpeed = 2275;
			attackMovePosX = 0;
			 updateXspeedForAllEnemies();
			break;
		}
		case EventId.EVENT_POWERUP_LORD_PLAYER_HIDE:
		{
			xSpeed = 0;
			attackMovePosX = 0;
			 updateXspeedForAllEnemies();
			break;
		}
		case EventId.EVENT_PLAYER_FALLING:
		{
			
			SetState(EEnemyManagerState.PlayerFalled);
			break;
		}
			
		case EventId.EVENT_PLAYER_PICKED_UP:
		{
			
			// Energy is restored before the state change so that StateChange's energy check sees
			// it.
			Global.PlayerEnergy = Global.tempEnergy;
			SetState(EEnemyManagerState.PlayerPickedUp);	
			break;
		}
		case EventId.EVENT_POWER_COLLECTED:
		{
			
			Hashtable pszP = data as Hashtable;
			
			// The category is unboxed as int and then converted. itemId and level must also be
			// boxed ints.
			EPowerCategory pszPC = (EPowerCategory)(int)pszP["category"];
			int iID = (int)pszP["itemId"];
			int iLev = (int)pszP["level"];
			if(pszPC == EPowerCategory.Potions && iID == 2) {
				
				// Freeze length in frames is the base plus one extra amount per level. For
				// example, base 300, extra 60 and level 2 give 420.
				m_iFreezeTime = Const.POWERUP_ENEMIES_FREEZETIME;
				m_iFreezeTime += iLev * Const.POWERUP_ADDITIONAL_TIME;

				ShowOrHideFrozenObject(true);
			}
			
			break;
		}
		case EventId.EVENT_GAME_OVER:
		{
			// Each enemy's speed is zeroed and the wave state reset. PlayerFalled then destroys
			// the enemies, but only if the state was not already PlayerFalled.
			foreach(Enemy enemy in m_pszEnemyList)
			{enemy.xSpeed *= 0;}
			ResetGame();
			SetState(EEnemyManagerState.PlayerFalled);
			break;
		}
		}
	}
	
	public void ShowOrHideFrozenObject(bool show) {
		
		
		if(null != m_ptrTopFrozenObject)
			m_ptrTopFrozenObject.SetActive(show);
			
		if(null != m_ptrBottomFrozenObject)
			m_ptrBottomFrozenObject.SetActive(show);
		
		if(null != m_ptrFreezeFadeObject) {
			m_ptrFreezeFadeObject.SetActive(show);
			// Each show or hide also sets the fade sprite's alpha to 0.3.
			Color renderer = m_ptrFreezeFadeObject.GetComponent<SpriteRenderer>().color;
			renderer.a = 0.3f;
			m_ptrFreezeFadeObject.GetComponent<SpriteRenderer>().color = renderer;
		}
	}
	
	/// <summary>
	/// Root that every enemy is parented to; its x drives the placement gate.
	/// </summary>
	public GameObject m_ptrRootEnemyObject;
	
	private GameObject m_ptrTopFrozenObject;
	
	private GameObject m_ptrBottomFrozenObject;
	
	private GameObject m_ptrFreezeFadeObject;
	
	/// <summary>
	/// Deaths counted by RemoveEnemy, reset by ResetGame and Init.
	/// </summary>
	public int m_iEnemyDied;
	
	/// <summary>
	/// Freeze frames left; while it is above 0 the overlay stays shown.
	/// </summary>
	public int m_iFreezeTime;
	
	/// <summary>
	/// currentWave and previousWave are wave ids; previousWave keeps SpawnEnemies from picking the
	/// same wave twice in a row.
	/// </summary>
	private int currentWave = 0;
	
	private int previousWave = 0;
	
	private bool m_bLineFormation = false;

	private int m_iEnemyPositionInWave = 0;
	private GameObject m_ptrPlayerObject;
	/// <summary>
	/// Set by Destroy and cleared by Init after it re-registers.
	/// </summary>
	private bool m_bGameQuitted;
}
