/*
 * Runs one enemy as a state machine. Update gives it an idle drift, pushes it back after a hit it
 * survives, or carries it off screen after a ride collision. Damage arrives two ways:
 * OnCollission, keyed on the other object's layer, and EventHandler player-attack events, which
 * PlayerAttacked filters down to this enemy. Each damage path lowers m_iHealth toward zero, then
 * starts a bump back or plays the destroy animation, which can raise point and gem events.
 * PlayDestroyAnimation finds the children made by AddDestroyAnimations by name and uses
 * m_ptrAlertCircle directly, so that setup has to run first.
 */
#pragma warning disable 109

using UnityEngine;
using System;
using System.Collections.Generic; 

public class Enemy : OTObject, EventListener
{
	//Id
	protected int _ID;
	
	//This is the game object
	public GameObject m_ptrGameObject;
	
	//Name of the enemy
	protected string _m_strName;
	
	//The current state of the enemy
	protected EEnemyState m_eState;
	
	//The enemy type
	protected EEnemyType m_eType;
	
	//The list of points the enemy must pass through
	protected List<Vector3> m_ptrMovePathList;
	
	//For Idle Moving motion
	public float xSpeed;
	protected bool isGoingUp;
	protected bool m_bBumbStarted;
	/// <summary>
	/// idleXstart and idleYstart are the centres the idle swing turns around. idleXvalue and
	/// idleYvalue are the offsets applied on each step, kept within plus or minus idleXrange and
	/// idleYrange, and changed by idleXspeed and idleYspeed each call.
	/// </summary>
	protected float idleXspeed;
	protected float idleYspeed;
	protected float idleXstart;
	protected float idleYstart;
	protected float idleXrange;
	protected float idleYrange;
	protected float idleXvalue;
	protected float idleYvalue;
	/// <summary>
	/// Each new idleYvalue is multiplied by this. At its default of 1 nothing changes; at -1 the
	/// sign would flip on every call.
	/// </summary>
	public float idleYdirection;
	
	/// <summary>
	/// bumpXvalue is the world X a bump back eases toward, set to the X at the moment of the hit
	/// plus bumpXrange. bumpRotationValue is added to the sprite rotation on each bump step.
	/// </summary>
	protected float bumpXrange;
	protected float bumpRotationValue;
	protected float bumpXvalue;
	protected float bumpStartXPos;
	
	// Vertical limits
	protected float minYpos;
	/// <summary>
	/// World Y limits read only by EndBumpBack, which widens them by 24 units when clamping the
	/// idle Y centre.
	/// </summary>
	protected float maxYpos;
	
	//Store bump back required parameters
	protected float m_fBumbStartTime;
	/// <summary>
	/// BumpTimedOff compares the current time against m_fBumbStartTime plus m_fBumbIntervel.
	/// </summary>
	protected float m_fBumbIntervel;
	protected float m_fBumbEndTime;
	
	
	//Health
	private bool m_bIsDead;
	/// <summary>
	/// m_iHealth drops with each hit and is clamped at 0. m_iInitialHealth scales every score. Zero
	/// health or m_bIsDead blocks any further damage handling.
	/// </summary>
	protected int m_iHealth;
	private int m_iInitialHealth;
	
	// Attck Circle
	public GameObject m_ptrAlertCircle;
	
	// trap stuffs
	private Vector3 m_v3TrapPos;
	
	//Alert circle blink timer
	private float m_fBlinkTimer;
	
	//Events
	private bool m_bEnemyAttacked;
	/// <summary>
	/// True between the player's enter and exit collision events for this enemy.
	/// EVENT_PLAYER_ATTACK damages the enemy only while this is set.
	/// </summary>
	public bool m_bPlayerCollided;
	
	// OT Sprite
	public OTSprite m_ptrOTSprite;
	
	// Player
	protected Player m_ptrPlayer;
	
	protected AudioSource audioDestroy;
			
	public Enemy() : base() 
	{
		// In the None state Update's switch matches no case, so the enemy stays still until
		// SetState moves it elsewhere.
		m_eState = EEnemyState.None;
		m_eType = EEnemyType.None;
		isGoingUp = false;
		m_bEnemyAttacked = false;
		m_bPlayerCollided = false;
		
		m_ptrMovePathList = new List<Vector3>();
		
		// A bump back lasts 0.75 seconds before EndBumpBack runs.
		m_fBumbIntervel = 0.75f;
		
		idleXrange = 2;
		idleXspeed = Const.ENEMY_DEFAULT_IDLE_X_SPEED;
		// Starting the X offset at plus the full range means the first idle step moves by the
		// whole range before the swing turns.
		idleXvalue = idleXrange;
		// Random.Range with int arguments returns 0 to 7, so each enemy's Y range is the default
		// plus 0 to 0.7. For example, a draw of 3 adds 0.3, so enemies bob by different amounts.
		idleYrange = Const.ENEMY_DEFAULT_IDLE_Y_RANGE + 0.1f * UnityEngine.Random.Range(0, 8);
		idleYspeed = Const.ENEMY_DEFAULT_IDLE_Y_SPEED;
		idleYvalue = idleYrange;
		idleYdirection = 1;
		
		
		// Screen.width/9 is integer division. With a width of 1024 it is 113, so the range is the
		// constant times 911.
		bumpXrange = Const.ENEMY_DEFAULT_BUMP_X_RANGE*(Screen.width - Screen.width/9);
		bumpRotationValue = Const.ENEMY_DEFAULT_BUMP_ROTATION;
		// Both limits come from the world position of a screen point past the right edge (1.2
		// times the width), at the fractions of screen height given by the constants.
		minYpos = Helper.GetWorldPosForScreenPoint(new Vector3(Screen.width*1.2f, Const.ENEMY_DEFAULT_YMIN * Screen.height, 1.0f)).y;
		maxYpos = Helper.GetWorldPosForScreenPoint(new Vector3(Screen.width*1.2f, Const.ENEMY_DEFAULT_YMAX * Screen.height, 1.0f)).y;
		
		m_bIsDead = false;
		m_iHealth = 1;
		m_iInitialHealth = 1;
		m_bBumbStarted = false;
		
		m_v3TrapPos = Vector3.zero;

		// Because registration happens here, the enemy hears player events from construction on.
		// Destroy removes these listeners.
		RegisterEvents();
	}
	
	public virtual void Init()
	{
		// m_ptrGameObject must be assigned first. EndBumpBack fetches the sprite itself if this
		// was never called.
		m_ptrOTSprite = m_ptrGameObject.GetComponent<OTSprite>();
	}
	
	public virtual void Update()
	{
		switch(m_eState)
		{
		case EEnemyState.Idle:	
			// A nonzero freeze time on EnemyManager stops the idle drift, but the alert circle
			// keeps blinking.
			if (EnemyManager.Instance.m_iFreezeTime == 0){
				MoveEnemy();
			}
			
			// The circle shows only while the timer is under 0.05 s and the enemy is left of 40%
			// of the screen width. The timer resets once it passes 0.2 s, so the circle flashes
			// for about a quarter of each cycle. On a 1000-pixel-wide screen it shows once the
			// enemy's screen X is under 400.
			m_fBlinkTimer += Time.deltaTime;
			
			Vector3 pos = Camera.main.WorldToScreenPoint(m_ptrGameObject.transform.position);
			if (pos.x < Screen.width * 0.4f && m_fBlinkTimer < 0.05f)
			{
				m_ptrAlertCircle.SetActive(true);
			}
			else
			{
				if (m_fBlinkTimer > 0.2f)
				{
					m_fBlinkTimer = 0f;
				}
				m_ptrAlertCircle.SetActive(false);
			}
			
			break;
			
		case EEnemyState.Freeze:
			break;
			
		case EEnemyState.BumpBack:
			BumpBack();
			break;
			
		case EEnemyState.CollidedByRide:
			// Each frame closes a deltaTime*5 fraction of the gap to the trap point at X -400.
			// Lerp never quite arrives, so the switch to TrappedByRide uses -390 as the threshold.
			m_ptrGameObject.transform.position = Vector3.Lerp(m_ptrGameObject.transform.position, m_v3TrapPos, Time.deltaTime * 5f);
			if (m_ptrGameObject.transform.position.x <= -390)
			{
				SetState(EEnemyState.TrappedByRide);
			}
			break;
		}
	}
	
	public virtual void Destroy()
	{
		// The game object is destroyed after a one-second delay, but the listeners are removed
		// immediately.
		Destroy(m_ptrGameObject, 1f);
		
		UnRegisterEvents();
	}
	
	//State setter method
	public void SetState(EEnemyState state)
	{
		// StateChange runs only when the state really changes. Setting BumpBack again mid-bump
		// therefore does not replay the hit animation.
		EEnemyState old = m_eState;
		m_eState = state;
		
		if(old != m_eState)
			StateChange();
	}
	
	protected virtual void StateChange()
	{
		switch(m_eState)
		{
		case EEnemyState.Idle:
			break;
		case EEnemyState.Freeze:
			break;
		case EEnemyState.BumpBack:
			{
				// Entering BumpBack plays the hit sound and effect. The bump motion itself runs
				// from Update.
				PlayHitAnimation();
				
				break;
			}
		case EEnemyState.CollidedByRide:
			{
				break;
			}
			
		case EEnemyState.TrappedByRide:
			{	
				// A ride-trapped enemy sends EVENT_ENEMY_PASSED with -5 before its destroy
				// animation. Because the state is TrappedByRide, that animation skips the gems and
				// leaves m_bIsDead false.
				EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_ENEMY_PASSED, -5);
				PlayDestroyAnimation(false);
				break;
			}
			
		case EEnemyState.TrappedByShield:
			{
				// A shield kill awards 100 points per point of initial health, e.g. 300 for an
				// initial health of 3.
				EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_UPDATE_POINTS, 100 * m_iInitialHealth);
				
				PlayDestroyAnimation(false);
				
				break;
			}
		}
	} 
	
	public void SetType(EEnemyType type)
	{
		EEnemyType old = m_eType;
		m_eType = type;
		
		// TypeChange is a hook for subclasses and fires only on an actual change. The sprite's
		// onCollision is pointed at OnCollission on every call, and in this class SetType is the
		// only place that wiring happens.
		if(old != m_eType)
			TypeChange();
		
		OTSprite spr = m_ptrGameObject.GetComponent<OTSprite>();
		if(spr != null)
			spr.onCollision = OnCollission;
	}
	
	protected virtual void TypeChange()
	{
		
	}
	
	public EEnemyType getEnemyType()
	{
		return this.m_eType;
	}
	
	public EEnemyState getEnemyState()
	{
		return this.m_eState;
	}
	
	public int ID
	{
		get{ return _ID; }
		set{ _ID = value; }
	}

	public string m_strName
	{
		get { return _m_strName; }
		set { _m_strName = value; }
	}

	public bool IsDead
	{
		get {return m_bIsDead; }
	}
	
	public int Health
	{
		get {return m_iHealth; }
	}
	
	public int InitialHelth
	{
		get {return m_iInitialHealth;}
		set {m_iInitialHealth = value;}
	}
	
	#region Movement
	
	protected virtual void MoveEnemy() {
		// Shifting the X centre left by xSpeed on each call makes the whole swing drift left as it
		// oscillates.
		idleXstart -= xSpeed;
		
		XIdlePosition();
		YIdlePosition();
	}

	protected void YIdlePosition()
	{
		if(m_ptrGameObject != null)
		{
			Vector3 pos = m_ptrGameObject.transform.position;
			
			// Subtracting the offset moves the enemy. Below idleYstart the offset is pushed toward
			// -idleYrange, which raises the enemy on later calls; above it, toward +idleYrange.
			// With range 0.5 and speed 0.05, once the enemy sinks below the start a value of 0.5
			// steps to 0.45, then 0.40, and so on.
			pos.y -= idleYvalue;
			if(pos.y < idleYstart)
			{
				idleYvalue = Max(idleYvalue - idleYspeed, -idleYrange) * idleYdirection;
			}
			else
			{
				idleYvalue = Min(idleYvalue + idleYspeed, idleYrange) * idleYdirection;
			}
			
			// Z is pinned to -8, the same depth used for the trap point and the inverted X path.
			pos.z = -8;
			m_ptrGameObject.transform.position = pos;
	
		}
	}
	
	protected virtual void XIdlePosition()
	{
		if(m_ptrGameObject != null)
		{
			Vector3 pos = m_ptrGameObject.transform.position;
			
			if(!Global.IsInverted)
			{
				// In normal mode the swing offset is added directly.
				pos.x += idleXvalue;
				
				m_ptrGameObject.transform.position = pos;
			}
			else
			{
				// In inverted mode the step subtracts 1.5 times the offset plus a steady 350 units
				// per second. At 60 frames per second that drift is about 5.8 units per frame.
				pos.x -= (idleXvalue * 1.5f + 350f * Time.deltaTime);
				pos.z = -8;
				
				m_ptrGameObject.transform.position = pos;
			}
			// The swing value is reversed around idleXstart and clamped to ±idleXrange, so the X
			// motion oscillates instead of running off; inverted mode subtracts the swing, so
			// there the reversal is the other way round.
			if((pos.x > idleXstart) != Global.IsInverted)
			{
				idleXvalue = Max(idleXvalue - idleXspeed, -idleXrange);
			}
			else
			{
				idleXvalue = Min(idleXvalue + idleXspeed, idleXrange);
			}
			
			m_ptrGameObject.transform.position = pos;
		}
	}
	
	//Utility
	protected float Max(float a, float b)
	{
		// Returns b when the two values are equal; Min does the same.
		return a > b ? a : b;
	}
	
	protected float Min(float a, float b)
	{
		return a < b ? a : b;
	}

	
	
	
	public void updateIdleStartPosition(){
		if(m_ptrGameObject != null)
		{
			Vector3 pos = m_ptrGameObject.transform.position;
			// The X centre is placed 10 units right of the current position and the Y centre at
			// the current height. Call this after positioning the object, since the idle motion
			// swings around these values.
			idleXstart =  pos.x + 10;
			idleYstart = pos.y;
		}
	}
	#endregion
	
	#region Destroying_Collision_Methods
	
	//On Collission Method
	public void OnCollission(OTObject owner)
	{
		// The layer of the object this sprite hit selects exactly one branch. Each branch is
		// skipped once the enemy is dead or its health is zero.
		OTObject owner_c = owner.collisionObject;
		
		if(owner_c.layer == LayerMask.NameToLayer("Ride"))
		{
			if(!m_bIsDead && m_iHealth != 0)
			{
				// Zeroing health before the state change stops every later collision or attack
				// from handling this enemy while it is carried away.
				m_iHealth = 0;
				m_v3TrapPos = owner_c.transform.position;
				// The trap point keeps the collider's Y but takes X -400 and Z -8. Update lerps
				// toward it in CollidedByRide.
				m_v3TrapPos.x = -400;
				m_v3TrapPos.z = -8;
				SetState(EEnemyState.CollidedByRide);
			}
		}
		else if(owner_c.layer == LayerMask.NameToLayer("Shield"))
		{
			if(!m_bIsDead && m_iHealth != 0)
			{
				m_iHealth = 0;
				SetState(EEnemyState.TrappedByShield);
			}
		}
		else if(owner_c.layer == LayerMask.NameToLayer("Knife"))
		{
			if(!m_bIsDead && m_iHealth != 0)
			{
				HandleKnifeCollision();
				// The knife object is destroyed on any hit that passes the health guard, whether
				// or not it kills.
				Destroy(owner_c.gameObject);
			}
		}
		else if(owner_c.layer == LayerMask.NameToLayer("Missile"))
		{
			if(!m_bIsDead && m_iHealth != 0)
			{
				HandleMissileCollision();
			}
		}
		else if(owner_c.layer == LayerMask.NameToLayer("FireBall"))
		{
			if(!m_bIsDead && m_iHealth != 0)
				FireBallCollsion();
		}
		else if(owner_c.layer == LayerMask.NameToLayer("Vampire"))
		{
			if(!m_bIsDead && m_iHealth != 0)
				HandleVampireCollision();
		}
		else if(owner_c.layer == LayerMask.NameToLayer("Golden"))
		{
			// This layer and the four after it also require Helper.IsObjectOnScreen to be true for
			// the enemy's position.
			if( Helper.IsObjectOnScreen(m_ptrGameObject.transform.position) && !m_bIsDead && m_iHealth != 0)
				CheckGoldenCollision();
		}
		else if(owner_c.layer == LayerMask.NameToLayer("Root"))
		{
			if( Helper.IsObjectOnScreen(m_ptrGameObject.transform.position) && !m_bIsDead && m_iHealth != 0)
				CheckRootCollision();
		}
		else if(owner_c.layer == LayerMask.NameToLayer("Crystal"))
		{
			if( Helper.IsObjectOnScreen(m_ptrGameObject.transform.position) && !m_bIsDead && m_iHealth != 0)
				CheckCrystalCollision();
		}
		else if(owner_c.layer == LayerMask.NameToLayer("Demon"))
		{
			if( Helper.IsObjectOnScreen(m_ptrGameObject.transform.position) && !m_bIsDead && m_iHealth != 0)
				CheckDemonCollision();
		}
		else if(owner_c.layer == LayerMask.NameToLayer("LordPower"))
		{
			if( Helper.IsObjectOnScreen(m_ptrGameObject.transform.position) && !m_bIsDead && m_iHealth != 0)
				CheckLordCollision();
		}
	}
	
	private void HandleKnifeCollision()
	{
		// Clamping at zero lets the == 0 test detect a kill. A knife kill gives 8 × 100 × initial
		// health points plus 5 gems, e.g. 1600 points for an initial health of 2.
		m_iHealth = Mathf.Max(0, m_iHealth - Const.DESTRUCTION_KNIFE);
		if (m_iHealth == 0)
		{	
			int points = 8 * 100 * m_iInitialHealth;
			int bonusGems = 5;
			
			AnimateSpecialScore(points, bonusGems);

			PlayDestroyAnimation(false);
		}
		else
		{
			Vector3 pos = m_ptrGameObject.transform.position;
			// A surviving enemy gets a bump target of its current X plus bumpXrange, and its start
			// time is stamped for BumpTimedOff.
			bumpXvalue = pos.x + bumpXrange;
			bumpStartXPos = Camera.main.WorldToViewportPoint(m_ptrGameObject.transform.position).x;
			m_fBumbStartTime = Time.time;
			SetState(EEnemyState.BumpBack);
		}
	}
	
	private void HandleMissileCollision()
	{
		// A missile kill gives 12 × 100 × initial health points, 10 gems and the special blast. A
		// surviving enemy gets no bump back.
		m_iHealth = Mathf.Max(0, m_iHealth - Const.DESTRUCTION_MISSILE);
		if (m_iHealth == 0)
		{
			int points = 12 * 100 * m_iInitialHealth;
			int bonusGems = 10;
			AnimateSpecialScore(points, bonusGems);

			PlayDestroyAnimation(true); //Special Blast
		}
	}
	
	private void FireBallCollsion()
	{
		// Health is clamped at zero, so <= 0 behaves the same as == 0. A fireball kill gives 10 ×
		// 100 × initial health points and 8 gems.
		m_iHealth = Mathf.Max(0, m_iHealth - Const.DESTRUCTION_FIREBALL);
		if(m_iHealth <= 0)
		{
			int points = 10 * 100 * m_iInitialHealth;
			int bonusGems = 8;
			AnimateSpecialScore(points, bonusGems);

			PlayDestroyAnimation(true); //Special Blast
		}
	}

	private void HandleVampireCollision()
	{
		// A vampire kill gives 15 × 100 × initial health points and 15 gems, with the normal
		// blast.
		m_iHealth = Mathf.Max(0, m_iHealth - Const.DESTRUCTION_VAMPIRE);
		if(m_iHealth <= 0)
		{
			int points = 15 * 100 * m_iInitialHealth;
			int bonusGems = 15;
			
			AnimateSpecialScore(points, bonusGems);

			PlayDestroyAnimation(false);
		}
	}
	
	private void CheckGoldenCollision()
	{
		// Golden, root, crystal and demon hits each add to Global.EnemyHitted even when they do
		// not kill. This class awards no points or gems for them.
		Global.EnemyHitted += 1;
		m_iHealth = Mathf.Max(0, m_iHealth - Const.DESTRUCTION_GOLDEN);
		if (m_iHealth == 0)
		{	
			PlayDestroyAnimation(false);
		}
		else
		{
			Vector3 pos = m_ptrGameObject.transform.position;
			bumpXvalue = pos.x + bumpXrange;
			bumpStartXPos = Camera.main.WorldToViewportPoint(m_ptrGameObject.transform.position).x;
			m_fBumbStartTime = Time.time;
			SetState(EEnemyState.BumpBack);
		}
	}
	
	private void CheckRootCollision()
	{
		Global.EnemyHitted += 1;
		// Same flow as the golden hit, with Const.DESTRUCTION_ROOT as the damage.
		m_iHealth = Mathf.Max(0, m_iHealth - Const.DESTRUCTION_ROOT);
		if (m_iHealth == 0)
		{
			PlayDestroyAnimation(false);
		}
		else
		{
			Vector3 pos = m_ptrGameObject.transform.position;
			bumpXvalue = pos.x + bumpXrange;
			bumpStartXPos = Camera.main.WorldToViewportPoint(m_ptrGameObject.transform.position).x;
			m_fBumbStartTime = Time.time;
			SetState(EEnemyState.BumpBack);
		}
	}
	
	private void CheckCrystalCollision()
	{
		Global.EnemyHitted += 1;
		m_iHealth = Mathf.Max(0, m_iHealth - Const.DESTRUCTION_CRYSTAL);
		if (m_iHealth == 0)
		{
			PlayDestroyAnimation(false);
		}
		else
		{
			Vector3 pos = m_ptrGameObject.transform.position;
			bumpXvalue = pos.x + bumpXrange;
			bumpStartXPos = Camera.main.WorldToViewportPoint(m_ptrGameObject.transform.position).x;
			m_fBumbStartTime = Time.time;
			SetState(EEnemyState.BumpBack);
		}
	}
	
	private void CheckDemonCollision()
	{
		Global.EnemyHitted += 1;
		m_iHealth = Mathf.Max(0, m_iHealth - Const.DESTRUCTION_DEMON);
		if (m_iHealth == 0)
		{
			PlayDestroyAnimation(false);
		}
		else
		{
			Vector3 pos = m_ptrGameObject.transform.position;
			bumpXvalue = pos.x + bumpXrange;
			bumpStartXPos = Camera.main.WorldToViewportPoint(m_ptrGameObject.transform.position).x;
			m_fBumbStartTime = Time.time;
			SetState(EEnemyState.BumpBack);
		}
	}
	
	private void CheckLordCollision()
	{
		// Lord power sends its own score events instead of calling AnimateSpecialScore, so no
		// floating label appears, and it does not count toward Global.EnemyHitted. Gems use
		// integer division: an initial health of 3 gives 300 points and 300/40 = 7 gems.
		m_iHealth = Mathf.Max(0, m_iHealth - Const.DESTRUCTION_LORD);
		if (m_iHealth <= 0)
		{
			int points = 1 * 100 * m_iInitialHealth;
			int bonusGems = (m_iInitialHealth * 100) / 40;
			
			EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_UPDATE_POINTS, points);
			EventHandler.SharedInstance().TriggerEvent( EventId.EVENT_UPDATE_GEMS, bonusGems );
			
			PlayDestroyAnimation(false);
		}
	}
	
	private void AnimateSpecialScore(int points, int bonusGems)
	{
		// The points and gems events fire first. The label prefab then depends on the selected
		// player type; its text becomes the points, and it is placed at the enemy with Z -10, in
		// front of the enemy's -8.
		EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_UPDATE_POINTS, points);
		EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_UPDATE_GEMS, bonusGems);

		GameObject specialScore = null;
		if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna)
		{
			specialScore = (GameObject)Instantiate(Resources.Load("Prefabs/ScoringAnims/SpecialScore"));
		} 
		else 
		{
			specialScore = (GameObject)Instantiate(Resources.Load("Prefabs/ScoringAnims/SpecialScoreFinn"));
		}
		
		if(specialScore != null)
		{	
			UILabel special_pts = specialScore.GetComponentInChildren<UILabel>();
			special_pts.text = "" + points;
			
			Vector3 pos = m_ptrGameObject.transform.position;
			pos.z = -10;
			specialScore.transform.position = pos;
		}
	}
	
	// the is the callback function for hitting the enemy 
	private void PlayerAttacked(object data)
	{
		// Player hits are ignored during BumpBack, so a pushed-back enemy cannot be hit again
		// until EndBumpBack returns it to Idle. The event reaches every registered enemy, and the
		// transform comparison keeps only the targeted one.
		if (m_eState != EEnemyState.BumpBack && !m_bIsDead && m_iHealth != 0 && data != null){
			
					OTObject owner = (OTObject)data;
			if(m_ptrGameObject != null && owner.transform == m_ptrGameObject.transform)
			{
				Global.EnemyHitted += 1;
				m_bEnemyAttacked = true;
				// Damage from a player attack is Global.WeaponPower, clamped at zero.
				m_iHealth = Mathf.Max(0, m_iHealth - Global.WeaponPower);

				if (m_iHealth == 0)
				{
					PlayDestroyAnimation(false);
				}
				else
				{
					Vector3 pos = m_ptrGameObject.transform.position;
					bumpXvalue = pos.x + bumpXrange;
					bumpStartXPos = Camera.main.WorldToViewportPoint(m_ptrGameObject.transform.position).x;
					m_fBumbStartTime = Time.time;
					SetState(EEnemyState.BumpBack);
				}
			}
		}
	}

	#endregion
	
	#region Events
	
	/// <summary>
	/// UnRegisterEvents must list the same five event ids so that Destroy removes every listener
	/// added here.
	/// </summary>
	public void RegisterEvents()
	{
		EventHandler.SharedInstance().AddListener(EventId.EVENT_ENEMY_GOT_HIT, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_PLAYER_AFTERATTACK, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_PLAYER_ATTACK, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_PLAYER_ENTER_COLLISION, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_PLAYER_EXIT_COLLISION, this);
	}

	public void UnRegisterEvents()
	{
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_ENEMY_GOT_HIT, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_PLAYER_AFTERATTACK, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_PLAYER_ATTACK, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_PLAYER_ENTER_COLLISION, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_PLAYER_EXIT_COLLISION, this);
	}
	
	public void EventHandlerCallBack(EventId type, object data)
	{
		switch(type) 
		{
			case EventId.EVENT_ENEMY_GOT_HIT:
				PlayerAttacked(data);
				break;
			
			case EventId.EVENT_PLAYER_AFTERATTACK:
				m_bEnemyAttacked = false;
				break;
				
			case EventId.EVENT_PLAYER_ENTER_COLLISION:
				{
					OTObject owner = (OTObject)data;
					// Enter and exit events carry the collided OTObject. Comparing its game object
					// to this enemy's keeps the flag specific to this enemy.
					if(owner.gameObject == m_ptrGameObject)
						m_bPlayerCollided = true;
				}
				break;
			
			case EventId.EVENT_PLAYER_EXIT_COLLISION:
				{
					OTObject owner = (OTObject)data;
					if(owner.gameObject == m_ptrGameObject)
						m_bPlayerCollided = false;
				}
				break;
			
			case EventId.EVENT_PLAYER_ATTACK:
				if(m_bPlayerCollided)
				{
					// Passing this enemy's own OTObject satisfies the transform check in
					// PlayerAttacked. A player attack therefore lands on every enemy currently
					// touching the player.
					PlayerAttacked(m_ptrGameObject.GetComponent<OTObject>());
				}
				break;
		}
	}
	
	#endregion
	
	#region Animations
	
	public virtual void AddGameObjectToRootObject()
	{
		if(m_ptrGameObject != null)
		{
			// Parents the enemy under the manager's shared root object.
			m_ptrGameObject.transform.parent = EnemyManager.Instance.m_ptrRootEnemyObject.transform;
		}
	}
	
	public virtual void AddDestroyAnimations()
	{
		if(m_ptrGameObject != null)
		{
			// PlayDestroyAnimation searches for these child names with FindChild, so the two must
			// stay in step.
			GameObject ptr = (GameObject)Instantiate(Resources.Load("Prefabs/Enemy/DestroyAnimations/EnemyDestroyAnim"));
			ptr.name = "destroyAnim";
			ptr.transform.parent = m_ptrGameObject.transform;
			ptr.transform.localPosition = Vector3.zero;
			
			// Special destroy anim 
			GameObject specialDestroyObj = (GameObject)Instantiate(Resources.Load("Prefabs/Enemy/DestroyAnimations/SpecialDestroy"));
			specialDestroyObj.name = "specialDestroy";
			specialDestroyObj.transform.parent = m_ptrGameObject.transform;
			specialDestroyObj.transform.localPosition = Vector3.zero;
			
			// The alert circle prefab depends on the selected player type. Any other type leaves
			// m_ptrAlertCircle as it was.
			if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna) 
			{
				m_ptrAlertCircle = (GameObject)Instantiate(Resources.Load("Prefabs/Enemy/AlertCircle2"));
			}
			else if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Finn)
			{
				m_ptrAlertCircle = (GameObject)Instantiate(Resources.Load("Prefabs/Enemy/AlertCircle"));
			}
			
			if(m_ptrAlertCircle != null)
			{
				m_ptrAlertCircle.transform.parent = m_ptrGameObject.transform;
				m_ptrAlertCircle.transform.localPosition = Vector3.zero;
				// The circle starts hidden and Update's blink logic shows it.
				m_ptrAlertCircle.transform.localScale = new Vector3(1.5f, 1.4f, 1.2f);
				
				m_ptrAlertCircle.SetActive(false);
				m_ptrAlertCircle.name = "AlertCircle";
			}
		}
	}
	
	//Destroy Animaitons
	private void PlayDestroyAnimation(bool isSpecialBlast)
	{
		if(Main.g_bSoundOn){
			audioDestroy = SoundManager.SharedInstance.PlayClip("Audio/zexplosion1", 0.75f, false);
			audioDestroy.mute = !Main.g_bSoundOn;
			
			if (!Player.isGameOver){
				audioDestroy.mute = !Main.g_bSoundOn;
			}
			else{
				audioDestroy.mute = Main.g_bSoundOn;
			}
		}
		
		//First disable all the renderers
		Renderer[] renderers = m_ptrGameObject.transform.GetComponentsInChildren<Renderer>();
		// Turning off every child renderer makes the enemy vanish at once, while the game object
		// lives on until it is destroyed.
		foreach(Renderer render in renderers)
		{
			render.enabled = false;
		}
		m_ptrAlertCircle.renderer.enabled = false;
		
		GameObject destroyObj = m_ptrGameObject.transform.FindChild("destroyAnim").gameObject;
		if(destroyObj == null)
		{
			destroyObj = (GameObject)Instantiate(Resources.Load("Prefabs/Enemy/DestroyAnimations/EnemyDestroyAnim"));
			destroyObj.name = "destroyAnim";
			destroyObj.transform.parent = m_ptrGameObject.transform;
		}
		
		if(destroyObj != null)
		{
			if (isSpecialBlast)
			{
				GameObject specialDestroyObj = m_ptrGameObject.transform.FindChild("specialDestroy").gameObject;
				// Unparenting the blast and destroy effects keeps them in the scene when the
				// enemy's object is later destroyed with its children. Each gets a random tilt of
				// -40 to 39 degrees, since the int Random.Range excludes its upper bound.
				specialDestroyObj.transform.parent = null;
				specialDestroyObj.transform.rotation = Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(-40,40)));
				Vector3 pos2d = m_ptrGameObject.transform.position;
				
				// the special destroy anim is also an OTAnimatingSprite 
				OTAnimatingSprite specialAnim = specialDestroyObj.GetComponent<OTAnimatingSprite>();
				specialAnim.position = pos2d;
				specialDestroyObj.SetActive(true);
			}
			
			destroyObj.transform.parent = null;
			destroyObj.transform.rotation = Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(-40,40)));
			Vector3 pos = m_ptrGameObject.transform.position;
			destroyObj.SetActive(true);
			OTAnimatingSprite destroyAnim = destroyObj.GetComponent<OTAnimatingSprite>();
			
			if(Global.LordPower)
			{
				// With Global.LordPower set, the destroy animation plays at half size.
				destroyAnim.size = destroyAnim.size * 0.5f;
			}
			
			if(destroyAnim != null)
			{
				// Ride-trapped enemies get no gem animation.
				if(m_eState != EEnemyState.TrappedByRide)
				{
					CoinCollectionAnimForEnemy(pos);
				}
				destroyAnim.position = pos;
				destroyAnim.Play();
			}
		}
		
		// The trapped states leave m_bIsDead false. Their health is already zero, which on its own
		// keeps the damage guards closed.
		if(m_eState != EEnemyState.TrappedByRide && m_eState != EEnemyState.TrappedByShield)
		{
			m_bIsDead = true;
		}
	}
	
	private void PlayHitAnimation()
	{
		// The hit clip always starts, then is muted or unmuted from the sound setting.
		AudioSource hit = SoundManager.SharedInstance.PlayClip("Audio/zexplosion2", 0.75f, false);
		if(Main.g_bSoundOn)
		{
			hit.mute = false;
		}
		else
		{
			hit.mute = true;
		}
		
		GameObject hitEffect = (GameObject)Instantiate(Resources.Load("Prefabs/Enemy/DestroyAnimations/ModHitEffect"));
		if(hitEffect != null)
		{
			hitEffect.transform.position = m_ptrGameObject.transform.position;
			// Random tilt between -20 and 19 degrees.
			hitEffect.transform.rotation = Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(-20,20)));
			hitEffect.GetComponentInChildren<Animator>().Play("HitAnim");
		}
	}
	
	private void CoinCollectionAnimForEnemy(Vector3 pos)
	{
		// The int Random.Range(1, 8) returns 1 to 7, so each gem independently picks one of the
		// prefabs Gem1 to Gem7.
		int rand1 = UnityEngine.Random.Range(1, 8);
		int rand2 = UnityEngine.Random.Range(1, 8);
		
		GameObject gemObj1 = (GameObject)Instantiate(Resources.Load("Prefabs/ScoringAnims/Gem" + rand1));
		if(gemObj1 != null)
		{
			CoinMove move1 = gemObj1.GetComponent<CoinMove>();
			move1.startPos = pos;
		}
		
		GameObject gemObj2 = (GameObject)Instantiate(Resources.Load("Prefabs/ScoringAnims/Gem" + rand2));
		if(gemObj2 != null)
		{
			CoinMove move2 = gemObj2.GetComponent<CoinMove>();
			pos.x += 100; // to make it not stick together
			pos.y -= 50; // to make it not stick together
			move2.startPos = pos;
		}
	}
	
	#endregion
	
	#region Bump Back States
	
	protected virtual void BumpBack()
	{
		// The alert circle stays hidden for the whole bump.
		m_ptrAlertCircle.SetActive(false);
		if(m_ptrGameObject != null)
		{
			Vector3 pos = m_ptrGameObject.transform.position;
			Camera lk_camera = GameObject.Find("Main Camera").GetComponent<Camera>();
			// Each step covers a fifth of the distance to bumpXvalue, scaled by how far left the
			// enemy sits on screen. At viewport X 0.25, with X 100 and target 400, it moves
			// (300/5) × 0.75 = 45, to 145. At or past the right edge the ratio falls to zero or
			// below, which stops or reverses the push.
			float posRatio = 1 - lk_camera.WorldToViewportPoint(pos).x;
			
			pos.x = pos.x + (bumpXvalue - pos.x)/5f * posRatio;
			m_ptrGameObject.transform.position = pos;

			//Also rotate once hit
			OTSprite spr = m_ptrGameObject.GetComponent<OTSprite>();
			// The sprite spins by bumpRotationValue on every step, and EndBumpBack resets the
			// rotation to 0.
			spr.rotation = spr.rotation + bumpRotationValue;

			if (!m_bBumbStarted)
			{
				// The start time is re-stamped on the first bump step, so the 0.75 s interval
				// counts from the first frame of motion.
				m_fBumbStartTime = Time.time;
				m_bBumbStarted = true;
			}

			//End Bump Back within time interval
			if (BumpTimedOff()){
				EndBumpBack();
			}
		}
	}
	
	protected virtual void EndBumpBack()
	{
		if(m_ptrGameObject != null)
		{
			Vector3 pos = m_ptrGameObject.transform.position;
			
			// The Y position is clamped to the screen's world height, less half the object's scale
			// at each end of the range.
			pos.y = Max(Helper.GetWorldPosForScreenPoint(Vector3.zero).y + m_ptrGameObject.transform.localScale.y / 2, Min(Helper.GetWorldPosForScreenPoint(new Vector3(0, Screen.height, 0)).y - m_ptrGameObject.transform.localScale.y / 2, pos.y));
			
			//update idle positon
			idleXstart = pos.x;
			// The idle X centre becomes wherever the bump ended. The Y centre is kept within 24
			// units beyond minYpos and maxYpos.
			idleYstart = Max(minYpos - 24, Min(maxYpos + 24, pos.y));
			
			//reset idle X movement
			idleXvalue = -idleXrange;
			// Resetting both offsets to their negative extremes restarts the swing from one end.
			idleYvalue = -idleYrange;
			
			if(m_ptrOTSprite == null)
			{
				m_ptrOTSprite = m_ptrGameObject.GetComponent<OTSprite>();
			}
			m_ptrOTSprite.rotation = 0;
			
			// Clearing the flag makes the next bump stamp a fresh start time.
			m_bBumbStarted = false;
			
			
			
			// Returning to Idle through SetState lets player hits land again.
			SetState(EEnemyState.Idle);
		}
	}

	public bool BumpTimedOff()
	{
		// True once m_fBumbIntervel (0.75 s) has passed since m_fBumbStartTime. Reaching it
		// exactly counts as timed out.
		if (m_fBumbStartTime + m_fBumbIntervel <= Time.time)
			return true;
		return false;		
	}
	#endregion
}
