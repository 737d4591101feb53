/*
 * Runs one playable character as a per-frame state machine in Unity. The states are riding,
 * attacking toward a touch, drifting back, idling and falling, running out of energy, game over
 * and paused. The caller must construct it, which registers its event listeners and needs the main
 * camera's FFConstants and the GameHud object. It then calls SetType to build the body from a
 * prefab, and Init, which puts it on the ride. A touch-end event sets a target and enters Attack.
 * Update moves the body there, chooses a return point and enters AfterAttack, drifts back, then
 * enters Idle, where it sinks until it falls off screen. SetState runs entry actions in
 * StateChange only when the state really changes. Weapon, energy and hit counts live in the shared
 * Global fields, and other systems are notified through EventHandler events.
 */
using System.Collections;
using UnityEngine;
using System;


/// <summary>
/// Implements EventListener so EventHandler can deliver the events subscribed in RegisterEvents to
/// EventHandlerCallBack.
/// </summary>
public class Player : OTObject, EventListener
{

	private int _ID;
	private string _m_strName;
	/// <summary>
	/// Root of the character, instantiated in TypeChange. Update skips all movement while it is
	/// inactive, which happens during the lord powerup.
	/// </summary>
	public GameObject m_ptrBody;
	private GameObject m_ptrHand;
	private GameObject m_ptrSword;
	/// <summary>
	/// The three Fionna head and hair parts are looked up only for the Fionna body; for Finn they
	/// stay null and are touched only behind type checks.
	/// </summary>
	private GameObject m_ptrIdleHair;
	private GameObject m_ptrIdleHead;
	private GameObject m_ptrRideHead;
	/// <summary>
	/// Child named "Trail", switched on when an attack starts and off in AfterAttack and
	/// OutOfEnergy.
	/// </summary>
	private GameObject	m_ptrPlayerTrail;
	/// <summary>
	/// Its frame index shows the current sword: 0 is the default, and 1 to 4 are set by
	/// ChangeSword.
	/// </summary>
	private OTAnimatingSprite m_ptrSwordSprite;
	
	private EPlayerState m_eState;
	/// <summary>
	/// Holds the state before the last real change; the resume event restores it.
	/// </summary>
	private EPlayerState m_ePrevState;
	private EPlayerType m_eType;
	
	/// <summary>
	/// World-space attack target, with z copied from the body and the horizontal offset halved in
	/// the touch handler.
	/// </summary>
	private Vector3 touchEndPosition;
	/// <summary>
	/// Point that AfterAttack and OutOfEnergy movement pulls the body toward, chosen when an attack
	/// arrives.
	/// </summary>
	private Vector3 moveToIdlePosition;
	/// <summary>
	/// Set once MoveInCurvePath has climbed to movetToIdleYMax, so the body then only sinks.
	/// </summary>
	private bool m_bIsReachedYMax;
	private float movetToIdleYMax;
	
	private float m_fMoveXSpeed = Const.PLAYER_MOVESPEED;
	
	private	float fallSpeed = Const.PLAYER_FALLSPEED; // Player vertical fall speed towards ride
	private	float playerRideMoveSpeed = Const.PLAYER_RIDE_MOVESPEED; // Player horizontal movement speed when standing on ride
	/// <summary>
	/// Vertical climb factor for MoveInCurvePath: 2 after reaching idle, 10 after the lord powerup
	/// ends.
	/// </summary>
	private float m_fMoveYSpeed;
	
	private OTSprite m_otPlayerSprite;
	
	private PlayerRide m_ptrIPlayerRide = new PlayerRide();
	/// <summary>
	/// True from Attack entry until AfterAttack entry.
	/// </summary>
	private bool m_bDidAttacked = false; //player attacked bool check
	private bool m_bLordPower = false;
	/// <summary>
	/// Miss effect instance; it also keeps PlayMissedAttackAnimation from spawning or charging
	/// twice while it exists.
	/// </summary>
	private GameObject m_ptrAttackMissed;
	
	private float m_fEnergyLevel = 100;
	private float m_fRideOffsetY = 0;
	/// <summary>
	/// Remaining frames of a collected sword; Update counts it down once per frame and calls
	/// ResetWeapon at zero.
	/// </summary>
	private int m_iWeaponTime;
	
	private bool	isFirstColliderUpdateDone = false; // this is to avoid powerup updating problem if updated directly from Awake while creating Player instance
	
	// Added for Sword Powerup(Vegetation Root)
	private GameObject m_ptrRootEffect;
	
	
	// Added for Sword Powerup(CrystalSword)
	private GameObject m_ptrCrystalSword;
	public	GameObject m_ptrCutSceneOne;
	
	// Added for Sword Powerup(GoldenSword)
	private GameObject m_ptrGoldenSword;
	
	private GameObject	m_ptrDemonSword;
	/// <summary>
	/// Demon and golden counts are the index of the next staged sword effect to reveal during the
	/// current attack.
	/// </summary>
	private int			m_iDemonSwordEffectCount = 0;
	private int			m_iGoldenSwordEffectCount = 0;
	
	/// <summary>
	/// Body position when the touch was accepted, used to measure how far along its path the attack
	/// is.
	/// </summary>
	private Vector3		m_v3PlayerPosOnAttack;
	private float		m_fTimer;

	
	/// <summary>
	/// Fly and growth durations are counted in frames, not seconds, because Update subtracts one
	/// per call.
	/// </summary>
	private int			m_iPlayerFlyTime = 0;
	private int			m_iPlayerGrowthTime = 0;
	/// <summary>
	/// Body scale captured right after the prefab is built; growth scales multiply it, and
	/// ResetScale restores it.
	/// </summary>
	private Vector3		m_vInitialScale;
	/// <summary>
	/// Set by the lord special so that the lord powerup spawns only once AfterAttack reaches its
	/// idle point, using lordPowerupLifetime.
	/// </summary>
	private bool		m_bGenerateLordPowerup = false;
	private float		lordPowerupLifetime = 0f;
	
	/// <summary>
	/// Last hit-count popup; the Attack branch of Update destroys it half a second later.
	/// </summary>
	private GameObject	scoreText;
	
	/// <summary>
	/// Counts AfterAttack entries with sword 2 or 3. The root and crystal effects appear from the
	/// second one, and ResetWeapon clears it.
	/// </summary>
	private int counter;
	
	/// <summary>
	/// Scene anchors (ride, hand and sword poses, current player) read and written throughout.
	/// </summary>
	private FFConstants F_CONST;
	/// <summary>
	/// Red energy bar fill, flashed fully opaque whenever energy changes and cleared later.
	/// </summary>
	private GameObject m_ptrGOEnergyFill;
	/// <summary>
	/// Instance id of the last object reported hit, so that repeated collision callbacks from one
	/// enemy count once.
	/// </summary>
	private int m_iPrevEnemyId;
	private AudioSource audio;
	
	/// <summary>
	/// Resets the shared Global combat values for a new run. Weapon durations use frame counts: a
	/// level-3 pickup lasts 600 + 2 * 250 = 1100 frames. It throws if the main camera or the
	/// GameHud path is missing.
	/// </summary>
	public Player ()
	{
		m_eState = EPlayerState.None;
		m_ePrevState = EPlayerState.None;
		m_eType = EPlayerType.None;
		
		Global.EnemyHitted = 0;
		Global.LordPower = false;
		Global.VampirePower = false;
		Global.SpecialPower = false;
		Global.Weapon = 0;
		Global.WeaponPower = 1;
		m_iWeaponTime = 0;
		Global.SpecialWeaponTime = 600;
		Global.AdditionalWeaponTime = 250;
		
		F_CONST = Camera.main.GetComponent<FFConstants>();
		m_ptrGOEnergyFill = GameObject.FindGameObjectWithTag("GameHud").transform.Find("Camera/Anchor/HUDPanel/Anchor - TopRight/Panel/tex_energyBG/tex_energyRedBG").gameObject;
		
		RegisterEvents ();
	}

	/// <summary>
	/// Set true on entering GameOver; nothing in this class sets it back to false.
	/// </summary>
	public static bool isGameOver = false;

	/// <summary>
	/// Resets per-run effect state and puts the character on its ride. SetType must come first; if
	/// there is no body yet, StateChange records StandingOnRide but skips the whole ride setup.
	/// </summary>
	public void Init ()
	{
		m_iDemonSwordEffectCount = 0;
		m_iGoldenSwordEffectCount = 0;
		m_bGenerateLordPowerup = false;
		m_bIsReachedYMax = false;
		m_ptrIPlayerRide.Init();
		if (F_CONST == null)
		{
			F_CONST = Camera.main.GetComponent<FFConstants>();
		}
		SetState (EPlayerState.StandingOnRide);
		
	}

	protected int Max(int a, int b)
	{
		return a > b ? a : b;
	}
	
	/// <summary>
	/// Timers tick before the inactive-body check, so sword, growth and fly time keep running down
	/// while the lord powerup hides the body.
	/// </summary>
	public void Update()
	{
		// Clears the red energy flash once its short timer runs out.
		ResetRedEnergyAlpha();
		m_fTimer+= Time.deltaTime;
		
		if(m_iWeaponTime > 0)
		{
			--m_iWeaponTime;
			
			if(m_iWeaponTime <= 0)
			{
				ResetWeapon();
			}
		}
		
		if(m_iPlayerGrowthTime > 0)
		{
			// When growth time reaches exactly zero, the body returns to its initial scale.
			m_iPlayerGrowthTime = Max(0, m_iPlayerGrowthTime - 1);
			if(m_iPlayerGrowthTime == 0)
			{
				ResetScale();
			}
		}
		
		// Clamped at zero; while it is above zero the Idle branch skips falling, which is how the
		// fly potion keeps the player up.
		m_iPlayerFlyTime = Max(0, m_iPlayerFlyTime - 1);
		
		m_ptrIPlayerRide.Update();
		
		// A hidden body also skips the Current_Player update at the end of this method.
		if(!m_ptrBody.activeSelf)
			return;

		switch (m_eState)
		{

		// With no energy the body sinks steadily while it is eased horizontally toward
		// moveToIdlePosition and arced by MoveInCurvePath.
		case EPlayerState.OutOfEnergy:
			if (m_ptrBody != null)
			{
				Vector3 pos= m_ptrBody.transform.position;
				pos.y-= fallSpeed * Time.deltaTime;
				m_ptrBody.transform.position= pos;
				
				Vector3 localPos = m_ptrBody.transform.localPosition;
				
				// localPosition is compared with a world position. The two agree while the body
				// has no parent, as after Attack entry detaches it from the ride.
				if (Mathf.Abs(localPos.x - moveToIdlePosition.x) < 20f)
				{
					m_bIsReachedYMax = false;
				}
				else
				{
					//To bring it to center considering the aspect ratio
					m_ptrBody.transform.position = new Vector3 (
						Mathf.Lerp (m_ptrBody.transform.position.x, moveToIdlePosition.x,Time.deltaTime * 5f),
						m_ptrBody.transform.position.y, 
						m_ptrBody.transform.position.z);
					MoveInCurvePath ();
				}
				
				// Once below world y -550 the run ends; this is the same threshold that sends an
				// idle player into Falling.
				if(m_ptrBody.transform.position.y<-550)
				{
					SetState(EPlayerState.GameOver);
				}
			}
			break;
			
		// Idle sinks at fallSpeed only when fly time is zero. Below -550 with energy left it
		// becomes Falling; with no energy, UpdatePlayerEnergy has already chosen another state.
		case EPlayerState.Idle: 
			if (m_ptrBody != null)
			{
				// check if player is in falling stage after powerup or some time in idle state
				if(m_iPlayerFlyTime == 0)
				{
					Vector3 pos= m_ptrBody.transform.position;
					pos.y-= fallSpeed * Time.deltaTime;
					m_ptrBody.transform.position= pos;

					if(m_ptrBody.transform.position.y<-550 && Global.PlayerEnergy > 0)
					{
						SetState (EPlayerState.Falling);				
					}	
				}
			}
			break;
			
		case  EPlayerState.AfterAttack: 
		
			if (m_ptrBody != null)
			{
				{
					// The ride keeps sliding toward Player_Ride_End, which the Attack branch has
					// already moved off screen to the left.
					ERideState curState = m_ptrIPlayerRide.GetState();
					if(curState == ERideState.OnScreen)
					{
						Vector3 currentRidePos = m_ptrIPlayerRide.m_ptrPlayerRideObject.transform.position;
						m_ptrIPlayerRide.m_ptrPlayerRideObject.transform.position = Vector3.Lerp(currentRidePos, F_CONST.Player_Ride_End.position, Time.deltaTime*playerRideMoveSpeed);
					}
				}
				
				Vector3 localPos = m_ptrBody.transform.localPosition;
				
				// Arrival within 30 units counts as reaching the return point. The climb speed and
				// peak flag are reset, and a deferred lord powerup is spawned only now.
				if (Vector3.Distance(localPos, moveToIdlePosition) < 30)
				{
					m_fMoveYSpeed = 2f;
					m_bIsReachedYMax = false;
					SetState (EPlayerState.Idle);
					
					if(m_bGenerateLordPowerup)
					{
						m_bGenerateLordPowerup = false;
						GenerateLordPowerup(lordPowerupLifetime);
					}
				}
				else
				{
					// Lord or vampire power returns at a fixed rate of 3 per second instead of the
					// configured after-attack speed.
					if(m_bLordPower ||Global.VampirePower)
					{
						m_ptrBody.transform.position = new Vector3 (
							Mathf.Lerp (m_ptrBody.transform.position.x, moveToIdlePosition.x, Time.deltaTime * 3f),
							Mathf.Lerp (m_ptrBody.transform.position.y, moveToIdlePosition.y, Time.deltaTime * 3f),
							m_ptrBody.transform.position.z);
					}
					else
					{
						m_ptrBody.transform.position = new Vector3 (
							Mathf.Lerp (m_ptrBody.transform.position.x, moveToIdlePosition.x, Time.deltaTime * Const.PLAYER_AFTERATTACK_MOVESPEED),
							Mathf.Lerp (m_ptrBody.transform.position.y, moveToIdlePosition.y, Time.deltaTime * Const.PLAYER_AFTERATTACK_MOVESPEED),
							m_ptrBody.transform.position.z);
					}
					
					//if miss, move to left
					if (m_ptrAttackMissed != null)
					{
						Vector3 tempPos = new Vector3(moveToIdlePosition.x, m_ptrAttackMissed.transform.position.y, m_ptrAttackMissed.transform.position.z);
						m_ptrAttackMissed.transform.position = Vector3.Lerp(m_ptrAttackMissed.transform.position, tempPos, Time.deltaTime * 5f);
					}
					
					// The root effect follows only from the second sword-2 swing, matching when
					// ShowRootSwordEffect starts creating it.
					if (m_ptrRootEffect != null && counter > 1)
					{
						Vector3 tempPos = new Vector3(moveToIdlePosition.x , m_ptrRootEffect.transform.position.y, m_ptrRootEffect.transform.position.z);
						m_ptrRootEffect.transform.position = Vector3.Lerp(m_ptrRootEffect.transform.position, tempPos, Time.deltaTime * 5f);
					}
					
					// Resetting these counts lets the next attack replay its staged effects from
					// the first one.
					if (m_ptrDemonSword != null)
					{
						m_iDemonSwordEffectCount = 0;
					}
					
					if (m_ptrGoldenSword != null)
					{
						m_iGoldenSwordEffectCount = 0;
					}
				}
			}
			break;
		
		
			
		case  EPlayerState.Falling: 
			break;
			
		case  EPlayerState.Attack: 
			// Schedules removal of the previous hit popup; repeated calls each frame only
			// reschedule the same object.
			Destroy(scoreText, 0.5f);
			if (m_ptrBody != null)
			{
				ERideState curState = m_ptrIPlayerRide.GetState();
				if(curState == ERideState.OnScreen)
				{
					Vector3 currentRidePos = m_ptrIPlayerRide.m_ptrPlayerRideObject.transform.position;
					Vector3 temp = F_CONST.Player_Ride_End.position;
					// Moves the shared ride-end anchor to x = -1.86 * Screen.width, so this and
					// AfterAttack both send the ride off the left edge.
					temp.x = -1.86f * Screen.width;
					F_CONST.Player_Ride_End.position = temp;
					m_ptrIPlayerRide.m_ptrPlayerRideObject.transform.position = Vector3.Lerp(currentRidePos, F_CONST.Player_Ride_End.position, Time.deltaTime*playerRideMoveSpeed);
				}
				
				
				Vector3 playerPos = m_ptrBody.transform.position;
				// Arrival within 1 unit ends the flight. The else branch therefore always has
				// distance of at least 1, so the division in the lerp never hits zero.
				if (Vector3.Distance(touchEndPosition, playerPos) < 1.0f)
				{
					// Clamp box from screen fractions converted to world units, with y floored at
					// 0. The return point is the current position with y raised to at least yAxis
					// and x lowered to at most xAxis. Example: ending at (300, -50) with limits
					// (100, 0) gives (100, 0 + PLAYER_AFTERATTACK_DRIFT_Y).
					float xAxis = Const.PLAYER_AFTERATTACK_MIN_XVALUE * Screen.width;
					float yAxis = Const.PLAYER_AFTERATTACK_MIN_YVALUE * Screen.height;
					Vector3 min = Helper.GetWorldPosForScreenPoint(new Vector3(xAxis, yAxis, m_ptrBody.transform.position.z));
					xAxis = min.x;
					yAxis = min.y;
					if(yAxis < 0f)
					{
						yAxis = 0f;
					}
					
					moveToIdlePosition = m_ptrBody.transform.position;
					
					if(moveToIdlePosition.x > xAxis || moveToIdlePosition.y < yAxis)
					{
						if(moveToIdlePosition.y < yAxis)
						{
							moveToIdlePosition.y = yAxis;
						}
						
						if(moveToIdlePosition.x > xAxis)
						{
							moveToIdlePosition.x = xAxis;
							moveToIdlePosition.y = moveToIdlePosition.y + Const.PLAYER_AFTERATTACK_DRIFT_Y;
						}
					
					}
					
					m_bIsReachedYMax = false;
					
					// In the lower 40% of the viewport the climb peak becomes the viewport y of
					// world point (0, 0.6, 0). MoveInCurvePath spots that exact value and eases
					// toward it. Otherwise the peak is 100 units above the body.
					if(Camera.main.WorldToViewportPoint(new Vector3(0f, m_ptrBody.transform.position.y, 0f)).y < 0.4)
					{
						movetToIdleYMax = Camera.main.WorldToViewportPoint(new Vector3(0f, 0.6f, 0f)).y;
					}
					else
					{
						movetToIdleYMax = m_ptrBody.transform.position.y + 100f;
					}
					
					// Making the target equal the body position means the rotation step in
					// StateChange sees no leftward target and leaves IsInverted false.
					touchEndPosition = playerPos;

					SetState (EPlayerState.AfterAttack);
				}
				else
				{
					Vector3 pos = m_ptrPlayerTrail.transform.localScale;
					float distance = Vector3.Distance(m_ptrBody.transform.position, touchEndPosition);
					// The trail widens by 0.0002 in x every flight frame.
					pos.x = pos.x+0.0002f;
					
					m_ptrPlayerTrail.transform.localScale = pos;
				
					// The lerp fraction is inversely proportional to the remaining distance, so
					// each step is about deltaTime * m_fMoveXSpeed * 50 units. That gives a
					// constant speed rather than an ease-out, until the fraction reaches 1 and the
					// body snaps to the target.
					m_ptrBody.transform.position = Vector3.Lerp(playerPos, touchEndPosition, Time.deltaTime*m_fMoveXSpeed/(distance)*50);
				
					if ((Global.Weapon == 1) && (m_ptrGoldenSword != null))
					{
						Vector3 COLLIDER_POSITION = m_ptrBody.transform.position;
						COLLIDER_POSITION.z = -4;
						m_ptrGoldenSword.transform.position = COLLIDER_POSITION;
						// The sword effect is placed at z -4 in front of the body and turned 270
						// degrees back from the body sprite's rotation.
						m_ptrGoldenSword.transform.rotation = Quaternion.Euler(new Vector3(0,0,m_ptrBody.GetComponent<OTSprite>().rotation - 270));
					}
					if (Global.Weapon == 1 && m_ptrGoldenSword != null)
					{
						if(m_iGoldenSwordEffectCount == 0)
						{
							m_ptrGoldenSword.transform.position = new Vector3(m_ptrBody.transform.position.x, m_ptrBody.transform.position.y, -4);
						}
						// Stage 0 appears at once. Stage 1 appears after a quarter of the path,
						// placed a third of the path length behind the sword, because a negative
						// MoveTowards distance moves away from the target. Stage 2 needs only an
						// eighth of the path, so it appears on the frame after stage 1, two thirds
						// behind.
						switch(m_iGoldenSwordEffectCount)
						{
						case 0:
							m_ptrGoldenSword.transform.FindChild("SwordEffect1").GetComponent<SpriteRenderer>().enabled = true;
							m_ptrGoldenSword.transform.FindChild("SwordEffect1").position = m_ptrGoldenSword.transform.position;
							m_ptrGoldenSword.transform.FindChild("SwordEffect1").GetComponent<GoldenSwordPowerupEffect>().enabled = true;
							m_iGoldenSwordEffectCount++;
							m_ptrGoldenSword.transform.rotation = Quaternion.Euler(new Vector3(0,0,m_ptrBody.GetComponent<OTSprite>().rotation - 270));
							break;
						case 1:
							if(Vector3.Distance(m_v3PlayerPosOnAttack, m_ptrBody.transform.position) >= Vector3.Distance(m_v3PlayerPosOnAttack, touchEndPosition) / 4f)
							{
								m_ptrGoldenSword.transform.FindChild("SwordEffect2").GetComponent<SpriteRenderer>().enabled = true;
								m_ptrGoldenSword.transform.FindChild("SwordEffect2").position = Vector3.MoveTowards(m_ptrGoldenSword.transform.position, touchEndPosition, Vector3.Distance(m_v3PlayerPosOnAttack, touchEndPosition) / -3f);
								m_ptrGoldenSword.transform.FindChild("SwordEffect2").GetComponent<GoldenSwordPowerupEffect>().enabled = true;
								m_iGoldenSwordEffectCount++;
							}
							break;
						case 2:
							if(Vector3.Distance(m_v3PlayerPosOnAttack, m_ptrBody.transform.position) >= Vector3.Distance(m_v3PlayerPosOnAttack, touchEndPosition) / 8f)
							{
								m_ptrGoldenSword.transform.FindChild("SwordEffect3").GetComponent<SpriteRenderer>().enabled = true;
								m_ptrGoldenSword.transform.FindChild("SwordEffect3").position = Vector3.MoveTowards(m_ptrGoldenSword.transform.position, touchEndPosition, Vector3.Distance(m_v3PlayerPosOnAttack, touchEndPosition) / -1.5f);
								m_ptrGoldenSword.transform.FindChild("SwordEffect3").GetComponent<GoldenSwordPowerupEffect>().enabled = true;
								m_iGoldenSwordEffectCount++;
							}
							break;
						}
						// The GoldenCollider object sits on the middle effect, and its width grows
						// with the span of the effects. For example, a 300-unit span gives width 1
						// + 3 = 4. The object must exist, or this throws.
						GameObject collider = GameObject.FindWithTag("GoldenCollider");
						BoxCollider c = collider.collider as BoxCollider;
						float effectDistance = Vector3.Distance(m_ptrGoldenSword.transform.FindChild("SwordEffect1").position, m_ptrGoldenSword.transform.FindChild("SwordEffect3").position);
						collider.transform.localPosition = m_ptrGoldenSword.transform.FindChild("SwordEffect2").transform.localPosition;
						c.size = new Vector3(1f + effectDistance/100, c.size.y, c.size.z);
					}
					
					if (Global.Weapon == 4 && m_ptrDemonSword != null)
					{
						if(m_iDemonSwordEffectCount == 0)
						{
							m_ptrDemonSword.transform.position = new Vector3(m_ptrBody.transform.position.x, m_ptrBody.transform.position.y, -4);
						}
						// Demon stages appear after a quarter, then a third of the path, placed
						// toward the target at 1/4, 1/2.4 and 1/1.4 of the path length. The last
						// stage waits until the sword is 1/2.4 of the path away from the body.
						switch(m_iDemonSwordEffectCount)
						{
						case 0:
							m_ptrDemonSword.transform.FindChild("SwordEffect1").GetComponent<SpriteRenderer>().enabled = true;
							m_ptrDemonSword.transform.FindChild("SwordEffect1").position = m_ptrDemonSword.transform.position;
							m_ptrDemonSword.transform.FindChild("SwordEffect1").GetComponent<DemonSwordPowerupEffect>().enabled = true;
							m_iDemonSwordEffectCount++;
							m_ptrDemonSword.transform.rotation = Quaternion.Euler(new Vector3(0,0,m_ptrBody.GetComponent<OTSprite>().rotation - 270));
							break;
						case 1:
							if(Vector3.Distance(m_v3PlayerPosOnAttack, m_ptrBody.transform.position) >= Vector3.Distance(m_v3PlayerPosOnAttack, touchEndPosition) / 4f)
							{
								m_ptrDemonSword.transform.FindChild("SwordEffect2").GetComponent<SpriteRenderer>().enabled = true;
								m_ptrDemonSword.transform.FindChild("SwordEffect2").position = Vector3.MoveTowards(m_ptrDemonSword.transform.position, touchEndPosition, Vector3.Distance(m_v3PlayerPosOnAttack, touchEndPosition) / 4f);
								m_ptrDemonSword.transform.FindChild("SwordEffect2").GetComponent<DemonSwordPowerupEffect>().enabled = true;
								m_iDemonSwordEffectCount++;
							}
							break;
						case 2:
							if(Vector3.Distance(m_v3PlayerPosOnAttack, m_ptrBody.transform.position) >= Vector3.Distance(m_v3PlayerPosOnAttack, touchEndPosition) / 3f)
							{
								m_ptrDemonSword.transform.FindChild("SwordEffect3").GetComponent<SpriteRenderer>().enabled = true;
								m_ptrDemonSword.transform.FindChild("SwordEffect3").position = Vector3.MoveTowards(m_ptrDemonSword.transform.position, touchEndPosition, Vector3.Distance(m_v3PlayerPosOnAttack, touchEndPosition) / 2.4f);
								m_ptrDemonSword.transform.FindChild("SwordEffect3").GetComponent<DemonSwordPowerupEffect>().enabled = true;
								m_iDemonSwordEffectCount++;
							}
							break;
						case 3:
							if(Vector3.Distance(m_ptrDemonSword.transform.position, m_ptrBody.transform.position) >= Vector3.Distance(m_v3PlayerPosOnAttack, touchEndPosition) / 2.4f)
							{
								m_ptrDemonSword.transform.FindChild("SwordEffect4").GetComponent<SpriteRenderer>().enabled = true;
								m_ptrDemonSword.transform.FindChild("SwordEffect4").position = Vector3.MoveTowards(m_ptrDemonSword.transform.position, touchEndPosition, Vector3.Distance(m_v3PlayerPosOnAttack, touchEndPosition) / 1.4f);
								m_ptrDemonSword.transform.FindChild("SwordEffect4").GetComponent<DemonSwordPowerupEffect>().enabled = true;
								m_iDemonSwordEffectCount++;
							}
							break;
						}
						GameObject collider = GameObject.FindWithTag("DemonCollider");
						BoxCollider c = collider.collider as BoxCollider;
						float effectDistance = Vector3.Distance(m_ptrDemonSword.transform.FindChild("SwordEffect1").position, m_ptrDemonSword.transform.FindChild("SwordEffect4").position);
						collider.transform.localPosition = m_ptrDemonSword.transform.FindChild("SwordEffect2").transform.localPosition;
						// Demon collider width is 0.4 + span / 1000. For example, a 600-unit span
						// gives 1.0.
						c.size = new Vector3(0.4f + effectDistance/1000, c.size.y, c.size.z);
					}
				
				}
			}
			break;
		
			
		
		// Nothing moves here because the body is parented to the ride object and travels with it.
		case  EPlayerState.StandingOnRide: 

			break;
			
		}
		
		if (m_ptrBody != null)
		{
			// Publishes the body position through the shared anchor so other code can read where
			// the player is.
			F_CONST.Current_Player.position = m_ptrBody.transform.position;
		}
	}
	
	
	
	/// <summary>
	/// Makes the vertical arc for OutOfEnergy. While below movetToIdleYMax and not yet flagged, it
	/// climbs at m_fMoveYSpeed times the remaining horizontal distance, so the climb slows as x
	/// closes in. After that it sinks 10 units per second and sets the flag.
	/// </summary>
	private void MoveInCurvePath()
	{
		float xDistance = Mathf.Abs(m_ptrBody.transform.position.x - moveToIdlePosition.x);
		
		Vector3 pos = Helper.GetWorldPosForScreenPoint(new Vector3(0, UnityEngine.Camera.main.pixelHeight, 0));
		float ymax = pos.y;
		
		if (m_ptrBody.transform.position.y < movetToIdleYMax && !m_bIsReachedYMax)
		{
			// Exact float match against the same expression the Attack branch stored, which
			// selects the eased climb for a low starting position.
			if(movetToIdleYMax == Camera.main.WorldToViewportPoint(new Vector3(0f, 0.6f, 0f)).y)
			{
				m_ptrBody.transform.position = Vector3.Lerp(m_ptrBody.transform.position, new Vector3(m_ptrBody.transform.position.x, movetToIdleYMax, m_ptrBody.transform.position.z), 4f * Time.deltaTime);
			}
			else
			{
				m_ptrBody.transform.Translate(0, m_fMoveYSpeed *  xDistance * Time.deltaTime, 0);
			}
		}
		else
		{
			m_ptrBody.transform.Translate(0, -(10f * Time.deltaTime), 0);
			m_bIsReachedYMax = true;
		}
	}
	
	
	/// <summary>
	/// Tears down the ride, every spawned effect and the body, then stops listening for events.
	/// Calls with arguments here go to Unity's Object.Destroy, not this method.
	/// </summary>
	public void Destroy ()
	{
		m_ptrIPlayerRide.Destroy();
		
		if (m_ptrAttackMissed != null)
		{
			Destroy(m_ptrAttackMissed);
		}
		
		if (m_ptrRootEffect != null)
		{
			Destroy(m_ptrRootEffect);
		}
		
		if (m_ptrGoldenSword != null)
		{
			Destroy(m_ptrGoldenSword);
		}
		
		if (m_ptrDemonSword != null)
		{
			Destroy(m_ptrDemonSword);
		}
	
		if (m_ptrCrystalSword != null)
		{
			Destroy(m_ptrCrystalSword);
		}
	
		Destroy(m_ptrBody);	
		UnRegisterEvents ();
	}

	/// <summary>
	/// Entry actions run only on a real change, so setting the current state again does nothing and
	/// keeps m_ePrevState.
	/// </summary>
	public void SetState (EPlayerState state)
	{
		EPlayerState prev = m_eState;
		m_eState = state;
		
		if (prev != m_eState)
		{
			m_ePrevState = prev;
			StateChange ();
		}
		
	}

	/// <summary>
	/// Runs the entry actions for the new state. Every state except Paused then turns the body
	/// toward touchEndPosition; StandingOnRide returns early and skips that step.
	/// </summary>
	private void StateChange ()
	{
		bool flipBody = false;
		switch (m_eState)
		{

		case EPlayerState.Idle: 
		
			
			if (m_ptrAttackMissed != null)
			{
				Destroy(m_ptrAttackMissed);
			}
			
			if (m_ptrRootEffect != null)
			{
				Destroy(m_ptrRootEffect);
			}
			
			// The crystal effect is removed after 0.02 seconds rather than at once.
			if (m_ptrCrystalSword != null)
			{
				Destroy(m_ptrCrystalSword, 0.02f);
			}
			
			// Swords 2 and 3 settle misses and hits on reaching Idle; the other swords settle them
			// on AfterAttack entry.
			if(Global.EnemyHitted == 0 && !Global.SpecialPower)
			{		
				if(Global.Weapon == 2 || Global.Weapon == 3)
				{
					if (!Global.IsPowerCollected)
					{
						PlayMissedAttackAnimation();
					}
				}
			}
			
			if(Global.EnemyHitted > 0 && !Global.SpecialPower)
			{
				if(Global.Weapon == 2 || Global.Weapon == 3){
					AnimatePointsPopText(Global.EnemyHitted);
					int totalCoinsToDrop = 0; 
	
				
					// Coins are 2 * (n + (n - 1) + ... + 1) = n * (n + 1) for n kills. For
					// example, 3 kills give 6 + 4 + 2 = 12. The kill count is then cleared so it
					// is paid once.
					for (int i = EnemyManager.Instance.m_iEnemyDied; i > 0; i--)
					{
						totalCoinsToDrop+= i*2;
					}
					EnemyManager.Instance.m_iEnemyDied = 0;
					EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_UPDATE_GEMS, totalCoinsToDrop);
				}
			}
			
			if (m_ptrBody != null)
			{
				SetPlayerToIdle();
			}
			
			
			break;
		
			
		case EPlayerState.AfterAttack: 
			if (m_ptrBody != null)
			{
				m_ptrPlayerTrail.SetActive(false);
				
				if (m_ptrGoldenSword != null)
				{
					// Kept alive for 1 second so its staged effects can finish after the flight
					// ends.
					Destroy(m_ptrGoldenSword, 1);
				}
				
				if(Global.Weapon == 2)
				{
					counter++;
					if(counter > 1)
					ShowRootSwordEffect();
				}
				else if(Global.Weapon == 3)
				{
					counter++;
					if(counter > 1)
					ShowCrystalSwordEffect();
				}
				
				// Grown players return at 1.5 times the initial scale after the 2 times scale used
				// during the attack.
				if (m_iPlayerGrowthTime > 0)
				{
					Vector3 bigScale = m_vInitialScale;
					bigScale.x *= 1.5f;
					bigScale.y *= 1.5f;
					ChangePlayerScale(bigScale);
				}
				
				m_bDidAttacked = false;
				if(Global.EnemyHitted == 0 && !Global.SpecialPower)
				{		
					if(Global.Weapon == 1 || Global.Weapon == 4 || Global.Weapon == 0)
					{
						if (!Global.IsPowerCollected)
						{
							PlayMissedAttackAnimation();
						}
					}
				}
				
				if(Global.EnemyHitted > 0 && !Global.SpecialPower)
				{
					if(Global.Weapon == 1 || Global.Weapon == 4 || Global.Weapon == 0)
					{
						AnimatePointsPopText(Global.EnemyHitted);
						
						
						int totalCoinsToDrop = 0; 
						
						for (int i = EnemyManager.Instance.m_iEnemyDied; i > 0; i--)
						{
							totalCoinsToDrop+= i*2;
						}
						EnemyManager.Instance.m_iEnemyDied = 0;
						EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_UPDATE_GEMS, totalCoinsToDrop);
					}
				}
				
				SetPlayerToIdle();
				EventHandler.SharedInstance().TriggerEvent (EventId.EVENT_PLAYER_IDLE, null);
			}
		
			break;

		case EPlayerState.Falling: 

			if (m_ptrBody != null)
			{
				
				// Plays a per-character fall cut scene and voice, muted when sound is off.
				if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna)
				{
					Instantiate(Resources.Load("Prefabs/CutScenes/CutSceneOne"));
					AudioSource fallAudio = SoundManager.SharedInstance.PlayClip("Audio/zvo1fall",0.5f,false);
					fallAudio.mute = !Main.g_bSoundOn;
				}
				
				if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Finn)
				{
					Instantiate(Resources.Load("Prefabs/CutScenes/FinnCutSceneOne"));
					AudioSource fallAudio = SoundManager.SharedInstance.PlayClip("Audio/zvo2fall",0.5f,false);
					fallAudio.mute = !Main.g_bSoundOn;
				}
				
				// The flag makes the next StandingOnRide entry charge the fall penalty.
				Global.IsPlayerFalled = true;
				EventHandler.SharedInstance().TriggerEvent (EventId.EVENT_PLAYER_FALLING, null);
			}
			break;

		case EPlayerState.Attack: 
			m_bLordPower = false;
			
			if (m_ptrAttackMissed != null)
			{
				Destroy(m_ptrAttackMissed);
			}
			
				string id = string.Empty;
				string character = string.Empty;
				
				if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna)
				{
					character = "zvo1";
				}
				
				if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Finn)
				{
					character = "zvo2";
				}
				
				// Random.Range with ints excludes 90, so 0 to 89 splits into three equal bands of
				// 30 for the voice variant.
				int range = UnityEngine.Random.Range(0, 90);
				string weaponId;
				
				if(range < 30)
				{
					weaponId = "1a";
				}
				else if(range < 60)
				{
					weaponId = "1b";
				}
				else
				{
					weaponId = "1c";
				}
				
				id = character + "weapon" + weaponId;
				AudioSource audio = SoundManager.SharedInstance.PlayClip("Audio/"+id,0.5f,false);
				audio.mute = !Main.g_bSoundOn;
			if (m_ptrBody != null)
			{
				// Attack doubles the initial scale while growth time is active.
				if(m_iPlayerGrowthTime > 0 && m_eState == EPlayerState.Attack)
				{
					Vector3 bigScale = m_vInitialScale;
					bigScale.x *= 2f;
					bigScale.y *= 2f;
					ChangePlayerScale(bigScale);
				}
				
				
				if(Global.Weapon == 1)
				{
					ShowGoldenSwordEffect();
				}
				
				if(Global.Weapon == 4)
				{
					ShowDemonSwordEffect();
				}
				
				// The body is detached from the ride only while still parented. The collision
				// callbacks are attached on that detachment, and the body is then moved in world
				// space.
				if (m_ptrBody.transform.parent != null)
				{
					m_ptrBody.transform.parent = null;
					
					OTSprite sprite = m_ptrBody.GetComponent<OTSprite>();
					if (sprite != null)
					{
						sprite.onCollision = this.OnCollision;
						sprite.onEnter = this.OnEnter;
						sprite.onExit = this.OnExit;
					}
					
				}
				
				//this is to avoid powerup updating problem if updated directly from Awake while creating Player instance
				if(!isFirstColliderUpdateDone)
				{
					isFirstColliderUpdateDone = true;
					ResetWeapon();
				}
				
				m_ptrPlayerTrail.SetActive(true);
				
				m_bDidAttacked = true;
				// Hit and pickup flags are cleared per swing so that AfterAttack or Idle can tell
				// hits from misses.
				Global.EnemyHitted = 0;
				Global.IsPowerCollected = false;
				
				OTAnimatingSprite sprite_1 = m_ptrBody.GetComponent<OTAnimatingSprite>();
				sprite_1.frameIndex= 2;
			
				m_ptrHand.SetActive(false);
				
				// Scales the background speed by horizontal reach: a 250-unit reach to the right
				// gives 0.5 times the attack speed, and a leftward reach gives a negative speed.
				float diff = (touchEndPosition.x - m_ptrBody.transform.position.x)/500;
				
				EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_UPDATE_BG_SPEED, Const.BACKGROUND_SCROLLSPEED_PLAYERATTACK*diff);
				
				m_ptrSword.transform.localPosition = 	m_eType == EPlayerType.Finn ? F_CONST.Sword_Attack.position 		: F_CONST.Fionna_Sword_Attack.position;
				m_ptrSword.transform.localRotation = 	m_eType == EPlayerType.Finn ? F_CONST.Sword_Attack.rotation 		: F_CONST.Fionna_Sword_Attack.rotation;
				m_ptrSword.transform.localScale = 		m_eType == EPlayerType.Finn ? F_CONST.Sword_Attack.localScale 	: F_CONST.Fionna_Sword_Attack.localScale;
				
				
				if(touchEndPosition.x < 0)
				{
					flipBody = true;
				}
				
				if(m_eType == EPlayerType.Fionna)
				{
					
					m_ptrIdleHair.SetActive(false);
					m_ptrIdleHead.SetActive(false);
					m_ptrRideHead.SetActive(false);
					
					OTAnimatingSprite sprite1 = m_ptrRideHead.GetComponent<OTAnimatingSprite>();
					if(sprite1.isPlaying)
					{
						sprite1.Stop();
					}
					
					OTAnimatingSprite sprite2 = m_ptrIdleHead.GetComponent<OTAnimatingSprite>();
					if(sprite2.isPlaying)
					{
						sprite2.Stop();
					}
										
					OTAnimatingSprite sprite3 = m_ptrIdleHair.GetComponent<OTAnimatingSprite>();
					if(sprite3.isPlaying)
					{
						sprite3.Stop();
					}
					
				}
			}
			break;

		// Fall penalty: at 30 or more energy it costs 15; from 16 to 29 energy drops to 15 (22
		// costs 7); at 15 or less it costs nothing.
		case EPlayerState.StandingOnRide: 

			if (m_ptrBody != null)
			{	
				ResetScale();
				
				if(Global.IsPlayerFalled)
				{
					int energyToReduce = 0;
					if(Global.PlayerEnergy >= 30)
					{
						energyToReduce = -15;
						UpdatePlayerEnergy(energyToReduce);
					}
					else if(Global.PlayerEnergy > 15)
					{
						energyToReduce = Global.PlayerEnergy - 15;
						UpdatePlayerEnergy(-energyToReduce);
					}
					
					Global.IsPlayerFalled = false;
				}
				
				OTAnimatingSprite sprite = m_ptrBody.GetComponent<OTAnimatingSprite>();
				// Ride pose frame is 0 for Finn and 1 for Fionna, the reverse of the idle pose in
				// SetPlayerToIdle.
				sprite.frameIndex= m_eType == EPlayerType.Finn 	? 0 : 1;
			
					m_ptrHand.SetActive(true);
					
					EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_UPDATE_BG_SPEED, Const.BACKGROUND_SCROLLSPEED_PLAYERRIDING);
					
					m_ptrHand.transform.localPosition = 	m_eType == EPlayerType.Finn ? F_CONST.Hand_Ride.position 		: F_CONST.Fionna_Hand_Ride.position;
					m_ptrHand.transform.localRotation = 	m_eType == EPlayerType.Finn ? F_CONST.Hand_Ride.rotation 		: F_CONST.Fionna_Hand_Ride.rotation;
					m_ptrHand.transform.localScale = 		m_eType == EPlayerType.Finn ? F_CONST.Hand_Ride.localScale 	: F_CONST.Fionna_Hand_Ride.localScale;
					
					m_ptrSword.transform.localPosition = 	m_eType == EPlayerType.Finn ? F_CONST.Sword_Ride.position 	: F_CONST.Fionna_Sword_Ride.position;
					m_ptrSword.transform.localRotation = 	m_eType == EPlayerType.Finn ? F_CONST.Sword_Ride.rotation 	: F_CONST.Fionna_Sword_Ride.rotation;
					m_ptrSword.transform.localScale = 		m_eType == EPlayerType.Finn ? F_CONST.Sword_Ride.localScale 	: F_CONST.Fionna_Sword_Ride.localScale;
				
				if(m_eType == EPlayerType.Fionna)
				{
					m_ptrIdleHead.SetActive(false);
					m_ptrIdleHair.SetActive(false);
					m_ptrRideHead.SetActive(true);
					
					OTAnimatingSprite sprite1 = m_ptrIdleHead.GetComponent<OTAnimatingSprite>();
					if(sprite1.isPlaying)
					{
						sprite1.Stop();
					}
					
					OTAnimatingSprite sprite3 = m_ptrIdleHair.GetComponent<OTAnimatingSprite>();
					if(sprite3.isPlaying)
					{
						sprite3.Stop();
					}
					
					OTAnimatingSprite sprite2 = m_ptrRideHead.GetComponent<OTAnimatingSprite>();
					sprite2.Play();

				}
				
				// The ride is reset to its start anchor before the body is parented to it with a
				// fixed local offset and a 5-degree tilt.
				m_ptrIPlayerRide.m_ptrPlayerRideObject.transform.position = F_CONST.Player_Ride_Start.position;
				m_ptrIPlayerRide.m_ptrPlayerRideObject.transform.rotation = F_CONST.Player_Ride_Start.rotation;
				m_ptrIPlayerRide.m_ptrPlayerRideObject.transform.localScale = F_CONST.Player_Ride_Start.localScale;
				
				EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_PLAYER_RIDING, null);
				
				m_fRideOffsetY = m_ptrBody.transform.position.y - m_ptrIPlayerRide.m_ptrPlayerRideObject.transform.position.y;
				m_ptrBody.transform.parent = m_ptrIPlayerRide.m_ptrPlayerRideObject.transform;
				// Player is not in collider mode in ride state
				m_ptrBody.transform.rotation = Quaternion.Euler(new Vector3(0,0,5));
				m_ptrBody.transform.localPosition = new Vector3(m_ptrBody.transform.localPosition.x + 40, 150f, m_ptrBody.transform.localPosition.z);
				
				return;
			}
			break;

		case EPlayerState.OutOfEnergy : 
			/*Out of Energy code*/
			GameObject go= Instantiate (Resources.Load ("Prefabs/Hints/OutOfEnergy"))as GameObject;
			EventHandler.SharedInstance().TriggerEvent (EventId.EVENT_OUT_OF_ENERGY, null);
			// If the hint prefab does not load, the idle pose, trail removal and game-over check
			// are all skipped.
			if (go != null)
			{
				go.GetComponentInChildren<Animator>().Play("HintTapAnim");
				
				SetPlayerToIdle();
			
				m_ptrPlayerTrail.SetActive(false);
				
				// A player already below -550 goes straight to GameOver. That nested SetState runs
				// its own entry actions before this call finishes.
				if(m_ptrBody.transform.position.y<-550)
				{
					SetState(EPlayerState.GameOver);
				}
				
				Destroy(m_ptrAttackMissed);
			
			}
			
			
			break;
			
		case EPlayerState.GameOver : 
			isGameOver = true;
			EventHandler.SharedInstance().TriggerEvent (EventId.EVENT_GAME_OVER, null);
			/*Game Over mode*/

			break;
		
		// Pauses every animating sprite under the body. The resume event restores the state
		// directly and does not unpause them.
		case EPlayerState.Paused : 
			OTAnimatingSprite[] spriteArr = m_ptrBody.GetComponentsInChildren<OTAnimatingSprite>();
			foreach(OTAnimatingSprite obj in spriteArr)
			{
				obj.Pauze();
			}
			break;	
		}

		// Flips the body 180 degrees about y when the target is to its left, records that in
		// IsInverted and reverses the background scroll.
		if (m_ptrBody != null && m_eState != EPlayerState.Paused)
		{
			OTAnimatingSprite sprite = m_ptrBody.GetComponent<OTAnimatingSprite>();
			Vector2 target = new Vector2( touchEndPosition.x, touchEndPosition.y );
			sprite.RotateTowards( target );
			float yAxis = 0.0f;
			float zAxis = 0.0f;
			
			Vector3 currentBodyPos = m_ptrBody.transform.position;
			if(target.x < currentBodyPos.x)
			{
				yAxis = -180.0f;
				Global.IsInverted = true;
				EventHandler.SharedInstance().TriggerEvent (EventId.EVENT_UPDATE_BG_SPEED, -Const.BACKGROUND_SCROLLSPEED_PLAYERATTACK);
			}
			else
			{
				Global.IsInverted = false;
			}
			m_ptrBody.transform.Rotate(zAxis, yAxis, 0.0f);
		}
	}

	/// <summary>
	/// Reports only while attacking, and only objects on the Enemies layer that still have
	/// children. The id persists across attacks, so the same enemy is reported again only after
	/// another object has collided in between.
	/// </summary>
	void OnCollision( OTObject owner )
	{
		if(m_eState != EPlayerState.Attack) return;
		OTObject hitObj = owner.collisionObject;

		if(hitObj.GetInstanceID() == m_iPrevEnemyId)
			return;
		
		m_iPrevEnemyId = hitObj.GetInstanceID();

		if (hitObj.layer == LayerMask.NameToLayer("Enemies") && hitObj.transform.childCount > 0)
		{
			EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_ENEMY_GOT_HIT, hitObj);
		}
	}
	
	private void OnEnter(OTObject owner)
	{
		OTObject hitObj = owner.collisionObject;

		if (hitObj.layer == LayerMask.NameToLayer("Enemies"))
		{
			EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_PLAYER_ENTER_COLLISION, hitObj);
		}
	}
	
	private void OnExit(OTObject owner)
	{
		OTObject hitObj = owner.collisionObject;

		// The exiting object can be null here, so it is checked before its layer is read.
		if (hitObj != null && hitObj.layer == LayerMask.NameToLayer("Enemies"))
		{
			EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_PLAYER_EXIT_COLLISION, hitObj);
		}
	}

	/// <summary>
	/// Builds the body only when the type actually changes, so repeating the same type does not
	/// create a second body.
	/// </summary>
	public void SetType (EPlayerType type)
	{
		EPlayerType prev = m_eType;
		m_eType = type;
		if (prev != m_eType)
		{
			TypeChange();
		}
	}

	/// <summary>
	/// Instantiates the type's body prefab and caches its child parts by name, and the ride gets
	/// the matching type and goes on screen. The shared lookups after the switch need a sword and a
	/// "Trail" child, so only Finn and Fionna are usable.
	/// </summary>
	private void TypeChange ()
	{
		switch (m_eType)
		{

		case EPlayerType.Finn: 
			m_ptrBody= (GameObject) Instantiate (Resources.Load ("Prefabs/Player/FinnBody"));
			m_ptrHand= m_ptrBody.transform.Find ("FinnHand").gameObject;
			m_ptrSword= m_ptrBody.transform.Find ("PlayerSword").gameObject;
			m_ptrIPlayerRide.SetType(ERideType.Finn);
			m_ptrIPlayerRide.SetState(ERideState.OnScreen);
			break;
		
		case EPlayerType.Fionna: 
			m_ptrBody= (GameObject) Instantiate (Resources.Load ("Prefabs/Player/FionnaBody"));
			m_ptrHand= m_ptrBody.transform.Find ("FionnaHand").gameObject;
			m_ptrSword= m_ptrBody.transform.Find ("FionnaPlayerSword").gameObject;
			m_ptrIdleHair= m_ptrBody.transform.Find ("FionnaIdleHair").gameObject;
			m_ptrIdleHead= m_ptrBody.transform.Find ("FionnaIdleHead").gameObject;
			m_ptrRideHead= m_ptrBody.transform.Find ("FionnaRideHead").gameObject;
			m_ptrIPlayerRide.SetType(ERideType.Fionna);
			m_ptrIPlayerRide.SetState(ERideState.OnScreen);
			break;
		}
		m_ptrSwordSprite = m_ptrSword.GetComponent<OTAnimatingSprite>();
		m_ptrBody.name= "Player";
		m_ptrBody.layer = LayerMask.NameToLayer("Player");
		m_ptrPlayerTrail = m_ptrBody.transform.Find("Trail").gameObject;
		m_vInitialScale = m_ptrBody.transform.localScale;
	}
	
	public EPlayerType getPlayerType() {
			return m_eType;
		}
	
	public EPlayerState getPlayerState()
	{
		return m_eState;
	}
	public int ID { 
		 get{
			 return this._ID;	
		  	}
		  set	{
			 this._ID = value; 
		 		}
		}
		public string m_strName {
		 get{
			 return this._m_strName;	
		  	}
		  set	{
			 this._m_strName = value; 
		 		}
	}
	
	/// <summary>
	/// Called from the constructor; UnRegisterEvents removes the same eight subscriptions and is
	/// called from Destroy.
	/// </summary>
	public void RegisterEvents()
	{
		EventHandler.SharedInstance().AddListener(EventId.EVENT_TOUCH_END, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_ENEMY_PASSED, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_GAME_PAUSE, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_RESUME_GAMEPLAY, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_POWER_COLLECTED, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_POWERUP_LORD_PLAYER_SHOW, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_POWERUP_LORD_PLAYER_HIDE, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_PLAYER_PICKED_UP, this);
	}
	
	public void UnRegisterEvents()
	{
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_TOUCH_END, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_ENEMY_PASSED, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_GAME_PAUSE, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_RESUME_GAMEPLAY, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_POWER_COLLECTED, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_POWERUP_LORD_PLAYER_SHOW, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_POWERUP_LORD_PLAYER_HIDE, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_PLAYER_PICKED_UP, this);
	}
	
	public void EventHandlerCallBack (EventId type, object data)
	{
		
		switch (type)
		{
		// Touches are ignored when out of energy or under lord power. A collected sword allows
		// attacks only from Idle; the default sword also attacks from AfterAttack or from the
		// ride.
		case EventId.EVENT_TOUCH_END:
			if (m_eState == EPlayerState.OutOfEnergy)
			{
				return;
			}

			if(Global.Weapon > 0 && m_eState != EPlayerState.Idle)
			{
				return;
			}
			
			if ((m_eState == EPlayerState.Idle ||
				m_eState == EPlayerState.AfterAttack ||
				m_eState == EPlayerState.StandingOnRide) && !Global.LordPower)
			{
				// Expects a Hashtable whose "endPoint" is a Vector2 in screen coordinates; touches
				// in restricted areas are dropped.
				Hashtable data1 = data as Hashtable;
				Vector2 endLocationPos = (Vector2)data1["endPoint"];
				
				if(Helper.IsTouchInRestrictedArea(endLocationPos))
				{
					break;
				}
				
			    Vector3 pos = new Vector3 (endLocationPos.x, endLocationPos.y);
				touchEndPosition = Camera.main.ScreenToWorldPoint (pos);
				
				touchEndPosition.z = m_ptrBody.transform.position.z;
				
				Vector3 playerPos = m_ptrBody.transform.position;
				// The body travels only half the way to the touch. For example, a body at x 100
				// and a touch at x 300 targets x 200, and xValue 100 goes out with the attack
				// event.
				float offsetX = touchEndPosition.x - playerPos.x;
				offsetX = offsetX / 2;
				touchEndPosition.x = playerPos.x + offsetX;
				
				m_v3PlayerPosOnAttack = m_ptrBody.transform.position;
				m_fTimer = 0;
				
				Hashtable anim_trigger = new Hashtable();
				anim_trigger.Add("xValue", offsetX);
				
				SetState (EPlayerState.Attack);
				EventHandler.SharedInstance().TriggerEvent (EventId.EVENT_PLAYER_ATTACK, anim_trigger);
			}

			break;


		//Always sent by enemy while passing player
		case EventId.EVENT_ENEMY_PASSED:
			if(data != null)
			{
				int energyToReduce = (int)data;
				
				if(!Global.LordPower)
				{
					// Energy loss from passing enemies is skipped entirely under lord power.
					UpdatePlayerEnergy(energyToReduce);
				}
			}
			break;

		case EventId.EVENT_GAME_PAUSE:
			SetState(EPlayerState.Paused);
			break;

		case EventId.EVENT_RESUME_GAMEPLAY:
 			// Assigns the state directly, so no entry actions run and m_ePrevState is left
 			// unchanged.
 			m_eState = m_ePrevState;
			break;

		case EventId.EVENT_POWER_COLLECTED:
			// Expects a Hashtable with int "category", "itemId" and "level" entries.
			Hashtable data2 = data as Hashtable;
			EPowerCategory category = (EPowerCategory)((int)data2["category"]);
			int itemId = (int)data2["itemId"];
			int itemLevel = (int)data2["level"];
			
			if(category == EPowerCategory.Swords)
			{
				ChangeSword(itemId, itemLevel);
			}
			else if(category == EPowerCategory.Potions)
			{
				// Potion ids are 0 for energy, 1 for fly time and 4 for growth. Durations are 600,
				// 850 or 1100 frames for levels 1 to 3 with the constructor defaults.
				if(itemId == 0)
				{
					EnergyBoost(itemLevel);
				}
				else if(itemId == 1)
				{
					m_iPlayerFlyTime = Global.SpecialWeaponTime;
					if(itemLevel == 2)
					{
						m_iPlayerFlyTime += Global.AdditionalWeaponTime;
					}
					else if (itemLevel == 3)
					{
						m_iPlayerFlyTime += Global.AdditionalWeaponTime * 2;
					}
				}
				else if(itemId == 4)
				{
					m_iPlayerGrowthTime = Global.SpecialWeaponTime;
					if(itemLevel == 2)
					{
						m_iPlayerGrowthTime += Global.AdditionalWeaponTime;
					}
					else if (itemLevel == 3)
					{
						m_iPlayerGrowthTime += Global.AdditionalWeaponTime * 2;
					}
				}
			}
			else if(category == EPowerCategory.Specials)
			{
				GenerateSpecialPowers(itemId, itemLevel);
			}
			
			break;

		case EventId.EVENT_POWERUP_LORD_PLAYER_SHOW:
			// Parks the body at the given position and hides it; Update then skips movement until
			// the hide event.
			m_ptrBody.transform.position = (Vector3)data;
			m_ptrBody.SetActive(false);
			m_bLordPower = true;
			break;
		case EventId.EVENT_POWERUP_LORD_PLAYER_HIDE:
			// Shows the body again at z -5 with a fast climb factor and a peak 400 units up, then
			// drifts back through AfterAttack.
			m_ptrBody.transform.position = new Vector3(m_ptrBody.transform.position.x, m_ptrBody.transform.position.y, -5f);
		
			m_ptrBody.SetActive(true);
			m_fMoveYSpeed = 10f;
			movetToIdleYMax = m_ptrBody.transform.position.y + 400f;
			
			m_ptrBody.transform.Rotate (0, 0, 0);
			SetState(EPlayerState.AfterAttack);
			break;
		case EventId.EVENT_PLAYER_PICKED_UP:
			// Restarts the flash timer and clears the red fill if it is currently fully opaque.
			m_ftimeralpha = 0.2f;
			if(m_ptrGOEnergyFill.GetComponent<UISprite>().alpha == 255f)
				m_ptrGOEnergyFill.GetComponent<UISprite>().alpha = 0f;
			break;
		}
		
	}
	
private void ChangePlayerScale(Vector3 newScale)
{
	if (m_ptrBody != null)
	{
		m_ptrBody.transform.localScale = newScale;
	}
}

/// <summary>
/// Applies the idle pose: hand and sword from the idle anchors, a frame of 1 for Finn and 0 for
/// Fionna, and Fionna's idle head and hair animations.
/// </summary>
private void SetPlayerToIdle()
{
		if (m_iPlayerGrowthTime > 0)
			{
				Vector3 bigScale = m_vInitialScale;
				bigScale.x *= 1.5f;
				bigScale.y *= 1.5f;
				ChangePlayerScale(bigScale);
			}
			OTAnimatingSprite sprite = m_ptrBody.GetComponent<OTAnimatingSprite>();
			// Keeps the 1.5 times scale while growth time is active so idling does not undo the
			// growth visually.
			sprite.frameIndex= m_eType == EPlayerType.Finn 	? 1 : 0;
		
				m_ptrHand.SetActive(true);
				
				EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_UPDATE_BG_SPEED, Const.BACKGROUND_SCROLLSPEED_PLAYERAFTERATTACK);
				
				m_ptrHand.transform.localPosition = 	m_eType == EPlayerType.Finn ? F_CONST.Hand_Idle.position 		: F_CONST.Fionna_Hand_Idle.position;
				m_ptrHand.transform.localRotation = 	m_eType == EPlayerType.Finn ? F_CONST.Hand_Idle.rotation 		: F_CONST.Fionna_Hand_Idle.rotation;
				m_ptrHand.transform.localScale = 		m_eType == EPlayerType.Finn ? F_CONST.Hand_Idle.localScale 	: F_CONST.Fionna_Hand_Idle.localScale;
				
				m_ptrSword.transform.localPosition = 	m_eType == EPlayerType.Finn ? F_CONST.Sword_Idle.position 	: F_CONST.Fionna_Sword_Idle.position;
				m_ptrSword.transform.localRotation = 	m_eType == EPlayerType.Finn ? F_CONST.Sword_Idle.rotation 	: F_CONST.Fionna_Sword_Idle.rotation;
				m_ptrSword.transform.localScale = 		m_eType == EPlayerType.Finn ? F_CONST.Sword_Idle.localScale 	: F_CONST.Fionna_Sword_Idle.localScale;
				
				touchEndPosition.y = touchEndPosition.x + Const.PLAYER_AFTERATTACK_Y_PADDING;
			
			if(m_eType == EPlayerType.Fionna)
			{
				m_ptrIdleHair.SetActive(true);
				m_ptrIdleHead.SetActive(true);
				m_ptrRideHead.SetActive(false);
				
				OTAnimatingSprite sprite2 = m_ptrRideHead.GetComponent<OTAnimatingSprite>();
				if(sprite2.isPlaying)
				{
					sprite2.Stop();
				}
				OTAnimatingSprite sprite1 = m_ptrIdleHead.GetComponent<OTAnimatingSprite>();
				sprite1.Play();
				OTAnimatingSprite sprite3 = m_ptrIdleHair.GetComponent<OTAnimatingSprite>();
				sprite3.Play();
				
			}
}

private void PlayMissedAttackAnimation()
{
	// A miss is shown and charged only once per swing, in AfterAttack, or in Idle for swords 2
	// and 3. Each shown miss costs 10 energy.
	if (m_ptrAttackMissed == null && (m_eState == EPlayerState.AfterAttack || m_eState == EPlayerState.Idle))
	{
		m_ptrAttackMissed = (GameObject)Instantiate(Resources.Load("Prefabs/Attack/AttackMissed"));
		//sprite sword
		Vector3 pos = m_ptrSword.transform.position;
		// The miss effect is placed at the sword with z set to 2.
		pos.z = 2f;
		m_ptrAttackMissed.transform.position = pos;
		m_ptrAttackMissed.GetComponentInChildren<Animator>().Play("MissedEnemy");
		
		if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna)
				{
					audio = SoundManager.SharedInstance.PlayClip("Audio/zvo1miss",0.5f,false);
				}
				else if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Finn)
				{
					audio = SoundManager.SharedInstance.PlayClip("Audio/zvo2miss",0.5f,false);
				}
				audio.mute = !Main.g_bSoundOn;
		
		UpdatePlayerEnergy(-10);		
	}
}

/// <summary>
/// Adds 100 points per hit. A popup appears only for two or more hits: 3 hits shows "3 Hits!" with
/// 300 and sends 300 points.
/// </summary>
private void AnimatePointsPopText(int hits)
{
	int scorePointsToAdd = hits * 100;
	if(hits > 1)
	{
		string hitText = "[FF0000]"+hits+" Hits! [-][00FF00]" + scorePointsToAdd + "[-]";
		scoreText= (GameObject)Instantiate(Resources.Load("Prefabs/ScoringAnims/Score"));
		if(scoreText != null)
		{
			UILabel h = scoreText.GetComponentInChildren<UILabel> ();
			h.text = hitText;
			Vector3 pos = m_ptrSword.transform.position;
			pos.z = -10;
			scoreText.transform.position = pos;
		}
	}
	EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_UPDATE_POINTS, scorePointsToAdd);
}
private bool m_bResetalpha = false;
float m_ftimeralpha = 0.2f;

/// <summary>
/// The flash lasts about 0.2 seconds: the timer drops by one per second of frame time, then the
/// fill is cleared and the timer rearmed.
/// </summary>
void ResetRedEnergyAlpha()
{
	if(m_bResetalpha)
	{
		if(m_ftimeralpha > 0f)
		{
			m_ftimeralpha -= 1f*Time.deltaTime; 
		}
		else
		{
			m_ftimeralpha = 0.2f;
			m_bResetalpha = false;
			if(m_ptrGOEnergyFill.GetComponent<UISprite>().alpha == 255f)
			m_ptrGOEnergyFill.GetComponent<UISprite>().alpha = 0f;
		}
	}
}
  /// <summary>
  /// Does nothing once energy is zero or below. The second check reads Global.PlayerEnergy again,
  /// so it depends on the EVENT_UPDATE_ENERGY listener applying the change during the call. Running
  /// out on the ride ends the game at once; anywhere else it enters OutOfEnergy.
  /// </summary>
  private void UpdatePlayerEnergy(int reducedVal)
  {
	
  		if(Global.PlayerEnergy > 0)
  		{
		  	EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_UPDATE_ENERGY, reducedVal);
		  	m_ptrGOEnergyFill.GetComponent<UISprite>().alpha = 255f;
		  	m_bResetalpha = true;
		  	
		  	if(Global.PlayerEnergy <= 0)
		  	{
		  		if(m_eState == EPlayerState.StandingOnRide)
		  		{
		  			SetState(EPlayerState.GameOver);
		  		}
		  		else
		  		{
		  			SetState(EPlayerState.OutOfEnergy);
		  		}
		  		
		  	}
	  	}
  }

  
  /// <summary>
  /// Sword ids 0 to 3 become Weapon 1 to 4, with the sprite frame matching and power at 2, 2, 3 and
  /// 4 times normal. Only Weapon 1 gets the taller 2.4 collider. Any id still sets the frame timer.
  /// </summary>
  private void ChangeSword(int swordId, int level)
  {
  	
  	switch(swordId)
  	{
  	case 0:
  		m_ptrSwordSprite.frameIndex= 1;
		Global.Weapon = 1;
		Global.WeaponPower = 2 * Global.WeaponPowerNormal;
		m_ptrBody.GetComponent<BoxCollider>().center = new Vector3(0.0f, 0.22f, 0.0f);
		m_ptrBody.GetComponent<BoxCollider>().size = new Vector3(1.0f, 2.4f, 15.0f);
		break;
  	case 1:
  		m_ptrSwordSprite.frameIndex= 2;
		Global.Weapon = 2;
		Global.WeaponPower = 2 * Global.WeaponPowerNormal;
		
		m_ptrBody.GetComponent<BoxCollider>().center = new Vector3(0.0f, 0.22f, 0.0f);
		m_ptrBody.GetComponent<BoxCollider>().size = new Vector3(1.0f, 1.4f, 15.0f);
		break;
  	case 2:
  		m_ptrSwordSprite.frameIndex= 3;
		Global.Weapon = 3;
		Global.WeaponPower = 3 * Global.WeaponPowerNormal;
		
		m_ptrBody.GetComponent<BoxCollider>().center = new Vector3(0.0f, 0.22f, 0.0f);
		m_ptrBody.GetComponent<BoxCollider>().size = new Vector3(1.0f, 1.4f, 15.0f);
		break;
	case 3:
  		m_ptrSwordSprite.frameIndex= 4;
		Global.Weapon = 4;
		Global.WeaponPower = 4 * Global.WeaponPowerNormal;
		
		m_ptrBody.GetComponent<BoxCollider>().center = new Vector3(0.0f, 0.22f, 0.0f);
		m_ptrBody.GetComponent<BoxCollider>().size = new Vector3(1.0f, 1.4f, 15.0f);
		break;
  	}
  	
  	m_iWeaponTime = Global.SpecialWeaponTime;
  	if(level == 2)
  	{
  		m_iWeaponTime += Global.AdditionalWeaponTime;
  	}
  	else if(level == 3)
  	{
  		m_iWeaponTime += Global.AdditionalWeaponTime * 2;
  	}
  }
  
  /// <summary>
  /// Restores the default sword, power 1 and the standard collider, and clears the root and crystal
  /// swing counter.
  /// </summary>
  private void ResetWeapon()
  {
  	m_ptrSwordSprite.frameIndex= 0;
	m_iWeaponTime = 0;
	Global.Weapon = 0;
	Global.WeaponPower = 1;
	m_ptrBody.GetComponent<BoxCollider>().center = new Vector3(0.0f, 0.22f, 0.0f);
	m_ptrBody.GetComponent<BoxCollider>().size = new Vector3(1.0f, 1.4f, 15.0f);
	counter = 0;
  }

  private void ShowRootSwordEffect()
  {
  	// Effect size comes from the saved item level under Helper.itemKey: level 1 uses the prefab as
  	// is, and levels 2 and 3 enlarge it to 400 and 500.
  	int swordLevel = PlayerPrefs.GetInt(Helper.itemKey, 0);
  	
  	if(swordLevel == 1)
  	{
  		m_ptrRootEffect= (GameObject)Instantiate(Resources.Load("Prefabs/PowerUps/RootEffectLevelOne"));
  	}
  	if(swordLevel == 2)
  	{
  		m_ptrRootEffect= (GameObject)Instantiate(Resources.Load("Prefabs/PowerUps/RootEffectLevelOne"));
		m_ptrRootEffect.GetComponent<OTAnimatingSprite>().size = new Vector2(400f, 400f);
  	}
  	if(swordLevel == 3)
  	{
  		m_ptrRootEffect= (GameObject)Instantiate(Resources.Load("Prefabs/PowerUps/RootEffectLevelOne"));
		m_ptrRootEffect.GetComponent<OTAnimatingSprite>().size = new Vector2(500f, 500f);
  	}
  	
		
		if (m_ptrRootEffect != null)
		{
			Vector3 pos = m_ptrBody.transform.position;
			m_ptrRootEffect.transform.position = pos;
		}
  }
  
  private void ShowCrystalSwordEffect()
  {
  	int swordLevel = PlayerPrefs.GetInt(Helper.itemKey, 0);
  	
  	// Any previous crystal effect is destroyed first so that only one exists.
  	if(m_ptrCrystalSword != null)
  	{
  		Destroy(m_ptrCrystalSword);
  	}
  	
  	if(swordLevel == 1)
  	{
  		m_ptrCrystalSword= (GameObject)Instantiate(Resources.Load("Prefabs/PowerUps/CrystalSwordLevelOne"));
  	}
  	else if(swordLevel == 2)
  	{
  		m_ptrCrystalSword= (GameObject)Instantiate(Resources.Load("Prefabs/PowerUps/CrystalSwordLevelTwo"));
  	}
  	else if(swordLevel == 3)
  	{
  		m_ptrCrystalSword= (GameObject)Instantiate(Resources.Load("Prefabs/PowerUps/CrystalSwordLevelThree"));
  	}
  	
		m_ptrCrystalSword.transform.position = m_ptrBody.transform.position;
  }
  
  private void ShowGoldenSwordEffect()
  {
  	// Each level loads the same golden prefab and changes only its scale.
  	int swordLevel = PlayerPrefs.GetInt(Helper.itemKey, 0);
  	
  	if(swordLevel == 1)
  	{
  		m_ptrGoldenSword = (GameObject)Instantiate(Resources.Load("Prefabs/PowerUps/GoldenSwordLevelOne"));
  		m_ptrGoldenSword.transform.localScale = new Vector3(0.7f, 0.8f, 1.4f);
  	}
  	else if(swordLevel == 2)
  	{
  		m_ptrGoldenSword = (GameObject)Instantiate(Resources.Load("Prefabs/PowerUps/GoldenSwordLevelOne"));
  		m_ptrGoldenSword.transform.localScale = new Vector3(0.9f, 1.0f, 1.4f);
  	}
  	else if(swordLevel == 3)
  	{
  		m_ptrGoldenSword = (GameObject)Instantiate(Resources.Load("Prefabs/PowerUps/GoldenSwordLevelOne"));
  		m_ptrGoldenSword.transform.localScale = new Vector3(1.1f, 1.2f, 1.6f);
  	}
  }
  
  private void ShowDemonSwordEffect()
  {
  	int swordLevel = PlayerPrefs.GetInt(Helper.itemKey, 0);
  	
  	// Replaces any previous demon effect and restarts its stages from zero.
  	if(m_ptrDemonSword != null)
  	{
  		Destroy(m_ptrDemonSword);
  	}
  	
  	m_iDemonSwordEffectCount = 0;
  	
  	if(swordLevel == 1)
  	{
  		m_ptrDemonSword = (GameObject)Instantiate(Resources.Load("Prefabs/PowerUps/DemonSwordLevelOne"));
  	}
  	else if(swordLevel == 2)
  	{
  		m_ptrDemonSword = (GameObject)Instantiate(Resources.Load("Prefabs/PowerUps/DemonSwordLevelOne"));
  		m_ptrDemonSword.transform.localScale = new Vector3(1.5f, 1.5f);
  	}
  	else if(swordLevel == 3)
  	{
  		m_ptrDemonSword = (GameObject)Instantiate(Resources.Load("Prefabs/PowerUps/DemonSwordLevelOne"));
  		m_ptrDemonSword.transform.localScale = new Vector3(1.8f, 1.8f);
  	}
  }
  
  private void ResetScale()
  {
  	m_iPlayerGrowthTime = 0;
	m_ptrBody.transform.localScale = m_vInitialScale;
  }
  
  /// <summary>
  /// Adds 35, 50 or 65 for levels 1 to 3, capped at EnergyMax, and reports only the amount actually
  /// gained. For example, 80 energy with a max of 100 at level 2 reaches 100 and reports 20.
  /// </summary>
  private void EnergyBoost(int level)
  {
  	int oldEnergy = Global.PlayerEnergy;
  	
  	if(level == 1)
  	{
  		Global.PlayerEnergy = Mathf.Min(Global.EnergyMax, (Global.PlayerEnergy + 35));
  	}
  	else if(level == 2)
  	{
  		Global.PlayerEnergy = Mathf.Min(Global.EnergyMax, (Global.PlayerEnergy + 50));
  	}
  	else if(level == 3)
  	{
  		Global.PlayerEnergy = Mathf.Min(Global.EnergyMax, (Global.PlayerEnergy + 65));
  	}
  	
  	int deltaEnergy = Global.PlayerEnergy - oldEnergy;
	EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_UPDATE_ENERGY, deltaEnergy);
  }
  
  private void GenerateSpecialPowers(int itemId, int level)
  {
  	// Special lifetime is 6, 8 or 10 for levels 1 to 3. Items 0 to 2 spawn at once; item 4, the
  	// lord, is deferred until AfterAttack reaches its idle point.
  	float lifeTime = 6f;
  	if(level == 2)
  	{
  		lifeTime+=2f;
  	}
  	else if(level == 3)
  	{
  		lifeTime+=4f;
  	}
  	
  	if(itemId == 0)
  	{
  		GenerateKnifeStorm(lifeTime);
  	}
  	if(itemId == 1)
  	{
  		GenerateFireBall(lifeTime);
  	}
  	if(itemId == 2)
  	{
  		GenerateRobotHelp(lifeTime);
  	}
  	if(itemId == 4)
  	{
  		switch(level)
  		{
  		case 1:
  			lordPowerupLifetime = 6;
  			break;
  		case 2:
  			lordPowerupLifetime = 8;
  			break;
  		case 3:
  			lordPowerupLifetime = 10;
  			break;
  		}
  		m_bGenerateLordPowerup = true;
  	}
  }
  
  /// <summary>
  /// Knife storm, robot and fireball each spawn their prefab and hand it the lifetime.
  /// </summary>
  private void GenerateKnifeStorm(float lifeTime)
  {
  	GameObject m_ptrKnifeStorm = (GameObject)Instantiate(Resources.Load("Prefabs/PowerUps/KnifeStorm"));
  	if(m_ptrKnifeStorm != null)
  	{
  		m_ptrKnifeStorm.GetComponent<KnifeSpawner>().LifeTime = lifeTime;
  	}
  }
  
  private void GenerateRobotHelp(float lifeTime)
  {
  	GameObject m_ptrKnifeStorm = (GameObject)Instantiate(Resources.Load("Prefabs/PowerUps/Robot"));
  	if(m_ptrKnifeStorm != null)
  	{
  		m_ptrKnifeStorm.GetComponent<RobotHelp>().LifeTime = lifeTime;
  	}
  }
  
  private void GenerateFireBall(float lifeTime)
  {
  	GameObject m_ptrKnifeStorm = (GameObject)Instantiate(Resources.Load("Prefabs/PowerUps/FireBallSpawner"));
  	if(m_ptrKnifeStorm != null)
  	{
  		m_ptrKnifeStorm.GetComponent<FireBallSpawner>().LifeTime = lifeTime;
  	}
  }
  
  /// <summary>
  /// Picks the lord prefab by character and pushes the body to z -60. The lord is given a y 80
  /// units below the body, its renderer is hidden, and then it is initialised.
  /// </summary>
  private void GenerateLordPowerup(float lifeTime)
  {
  	string str = "LordMonochromicorn";
  	if(m_eType == EPlayerType.Finn)
  	{
  		str = "LordRainiCorn";
  	}
  	
  	GameObject m_ptrKnifeStorm = (GameObject)Instantiate(Resources.Load("Prefabs/PowerUps/"+str));
  	if(m_ptrKnifeStorm != null)
  	{
  		Vector3 pos = m_ptrBody.transform.position;
  		pos.z = -60;
  		m_ptrBody.transform.position = pos;
  		
  		m_ptrKnifeStorm.GetComponent<LordPowerup>().m_fPlayerYpos = pos.y - 80;
  		m_ptrKnifeStorm.GetComponent<LordPowerup>().lifeTime = lifeTime;
  		m_ptrKnifeStorm.renderer.enabled = false;
  		m_ptrKnifeStorm.GetComponent<LordPowerup>().Init();
  	}
  }
}
