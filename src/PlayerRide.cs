/*
 * Builds and drives the ride the player sits on. The constructor instantiates the ride prefab,
 * caches its limb sprites, records a start point and scale, and subscribes to pause, resume and
 * power-collected events. SetType picks the head frame and pillow prefab. Update sets the collider
 * once, then, while OnScreen, swings the limbs and bobs the ride until it reaches the end marker.
 * Collecting the vampire special runs a chain: VampireHelp enlarges the ride and moves it, its
 * completion goes OffScreen, which moves it back, and that completion restores scale and pillow
 * and spawns a Vampire.
 */
using UnityEngine;
using System;
using System.Collections;

public class PlayerRide : OTObject, IAnimationDelegate, EventListener
{
	/// <summary>
	/// Added to y once per frame without deltaTime, so the bob speed depends on frame rate.
	/// </summary>
	const float RIDE_SPEED = 1.5f;
	private int _ID;
    private string m_strName;	
	private ERideState m_eState = ERideState.None;
	private ERideType m_eType = ERideType.None;
	public GameObject m_ptrPlayerRideObject = null;	
	
	private OTSprite m_LeftLegSprite;
	private OTSprite m_RightLegSprite;
	private OTSprite m_LeftHandSprite;
	private OTSprite m_RightHandSprite;
	private OTSprite m_RideBody;
	private OTSprite m_RideOTSprite;

	private float legSpeed = 1.0f;
	private float handSpeed = 1.0f;
	private ERideState m_ePrevState = ERideState.None;
	bool m_bMovingUp= true;
	bool isFirstColliderUpdateDone = false;
	/// <summary>
	/// The prefab's spawn point shifted 70 units right; VampireHelp moves the ride here.
	/// </summary>
	Vector3 m_v3InitialPos;
	Vector3 m_v3InitialScale;

	/// <summary>
	/// Set only by TypeChange for Fionna or Finn, so VampireHelp and the moveback callback rely on
	/// SetType having run with one of those.
	/// </summary>
	GameObject m_ptrPillowRide;
	int m_iVampireLevel = 0;
	public PlayerRide()
	{
		m_ptrPlayerRideObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/PlayerRide/PlayerRide"));

		GameObject leftHand = m_ptrPlayerRideObject.transform.Find("PlayerRideLeftHand").gameObject;
		GameObject rightHand = m_ptrPlayerRideObject.transform.Find("PlayerRideRightHand").gameObject;
		GameObject leftLeg = m_ptrPlayerRideObject.transform.Find("PlayerRideLeftLeg").gameObject;
		GameObject rightLeg = m_ptrPlayerRideObject.transform.Find("PlayerRideRightLeg").gameObject;
		GameObject rideBody = m_ptrPlayerRideObject.transform.Find("PlayerRideBody").gameObject;

		m_LeftHandSprite = leftHand.GetComponent<OTSprite>();
		m_RightHandSprite = rightHand.GetComponent<OTSprite>();
		m_LeftLegSprite = leftLeg.GetComponent<OTSprite>();
		m_RightLegSprite = rightLeg.GetComponent<OTSprite>();
		m_RideBody = rideBody.GetComponent<OTSprite>();
		m_RideOTSprite = m_ptrPlayerRideObject.GetComponent<OTSprite>();

		m_ptrPlayerRideObject.layer = LayerMask.NameToLayer("Ride");

		isFirstColliderUpdateDone = false;
		m_v3InitialPos = m_ptrPlayerRideObject.transform.position;
		m_v3InitialScale = m_ptrPlayerRideObject.transform.localScale;
		m_v3InitialPos.x += 70;
		m_iVampireLevel = 0;
		RegisterEvents();
	}

	public void Init()
	{

	}
	
	public void Update()
	{
		// The fixed collider box is applied on the first Update rather than in the constructor.
		if(!isFirstColliderUpdateDone)
		{
			isFirstColliderUpdateDone = true;
			UpdateColliderSize();
		}

		switch(m_eState)
		{

		case ERideState.OnScreen:

			// Hands turn at twice the leg rate (2 degrees per second at speed 1). The sign flips
			// when the left hand's rotation leaves the 308–312 band, and the legs flip the same
			// way on 1–5.
			m_LeftHandSprite.rotation += handSpeed * Time.deltaTime * 2.0f;
			m_RightHandSprite.rotation -= handSpeed * Time.deltaTime * 2.0f;

			if(m_LeftHandSprite.rotation >= 312 || m_LeftHandSprite.rotation <= 308)
			{
				handSpeed *= -1;
			}

			m_LeftLegSprite.rotation += legSpeed * Time.deltaTime;
			m_RightLegSprite.rotation -= legSpeed * Time.deltaTime;

			if(m_LeftLegSprite.rotation >= 5 || m_LeftLegSprite.rotation <= 1)
			{
					legSpeed *= -1;
			}

			Vector3 v3PlayerPos = m_ptrPlayerRideObject.transform.position;
			FFConstants FF_CONST = Camera.main.GetComponent<FFConstants>();
			// The ride's own arrival within 1 unit of the end marker finishes it, the same as
			// leaving the screen.
			if(Vector3.Distance(FF_CONST.Player_Ride_End.position, v3PlayerPos) < 1)
			{
				SetState(ERideState.OffScreen);
			}

			// The screen position from before this frame's step picks the direction, so the ride
			// turns around between 30% and 40% of screen height, e.g. at 240 and 320 pixels on an
			// 800 pixel screen.
			Vector3 RideScreenPos = Camera.main.WorldToScreenPoint(m_ptrPlayerRideObject.transform.position);
			Vector3 RideWorldPos = m_ptrPlayerRideObject.transform.position;
			if(m_bMovingUp)
			{
				RideWorldPos.y += RIDE_SPEED;
			}
			else
			{
				RideWorldPos.y -= RIDE_SPEED;
			}

			if(RideScreenPos.y >= Screen.height * 0.40f)
			{
				m_bMovingUp = false;
			}
			else if(RideScreenPos.y <= Screen.height * 0.30f)
			{
				m_bMovingUp = true;
			}
			m_ptrPlayerRideObject.transform.position = RideWorldPos;
			break;

		case ERideState.OffScreen:

			break;
		case ERideState.VampireHelp:
			
			break;

		default:
			break;
		}


	}

	public void Destroy()
	{
		AnimationManager.RemoveAllAnims(m_ptrPlayerRideObject);

		GameObject.Destroy(m_ptrPlayerRideObject);

		UnRegisterEvents();
	}

	public void SetState(ERideState state)
	{
		ERideState eOldState = m_eState;

		m_eState = state;

		// m_ePrevState changes only on a real change. Entering Pause records the running state,
		// which resume restores.
		if(eOldState != m_eState)
		{	
			m_ePrevState = eOldState;
			StateChange();
		}
	}

	private void StateChange()
	{
		switch(m_eState)
		{
		
		case ERideState.OnScreen:

			m_ptrPlayerRideObject.SetActive(true);
			break;
		case ERideState.OffScreen:
			
			m_ptrPlayerRideObject.SetActive(false);
		
			// Leaving VampireHelp restores the collider and starts moveback toward the end marker;
			// when it completes, AnimCallback finishes the vampire sequence.
			if(m_ePrevState == ERideState.VampireHelp)
			{
				m_RideOTSprite.collidable = true;
				FFConstants FF_CONST = Camera.main.GetComponent<FFConstants>();
				MoveTo moveAnim = AnimationManager.MoveTo(m_ptrPlayerRideObject, FF_CONST.Player_Ride_End.position, 36 * 60, 1);
				AnimationManager.Play(moveAnim, this, 0, "moveback");
			}
		
			break;
		case ERideState.Pause:

			// Pause only pauses the ride's animating sprites; Update's bobbing stops because Pause
			// has no case there.
			if(m_ptrPlayerRideObject != null)
			{
				OTAnimatingSprite[] animSprites = m_ptrPlayerRideObject.GetComponentsInChildren<OTAnimatingSprite>();
				foreach(OTAnimatingSprite animSprite in animSprites)
				{
					animSprite.Pauze();
				}
			}
			break;
		case ERideState.VampireHelp:

			Global.VampirePower = true;
			m_ptrPlayerRideObject.SetActive(true);
			m_RideOTSprite.collidable = false;
			// Grows 1.2 times for the vampire sequence; moveback restores m_v3InitialScale rather
			// than dividing.
			m_ptrPlayerRideObject.transform.localScale = 1.2f * m_ptrPlayerRideObject.transform.localScale;
			m_ptrPillowRide.SetActive(false);
			MoveTo moveAnimSec = AnimationManager.MoveTo(m_ptrPlayerRideObject, m_v3InitialPos, 20.0f * 60, 1);
			AnimationManager.Play(moveAnimSec, this, 0, "vampireMove");

			break;
		
		default:
			break;
		}
	}

	public void SetType(ERideType type)
	{
		ERideType prevType = m_eType;	

		m_eType = type;

		if(prevType != m_eType)
		{
			TypeChange();
		}
	}

	void TypeChange()
	{
		switch(m_eType)
		{
		case ERideType.Fionna:

			GameObject headGO = m_ptrPlayerRideObject.transform.Find("PlayerRidingHead").gameObject;
			OTSprite headSprite = headGO.GetComponent<OTSprite>();

			headSprite._frameName = "m_Head1";

			m_ptrPillowRide = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Player/FionnaPillowRide"));
			m_ptrPillowRide.transform.parent = m_ptrPlayerRideObject.transform;

			Vector3 v3PillowLocPos = m_ptrPillowRide.transform.localPosition;
			// Zeroing z keeps the pillow in the ride's own plane whatever depth the prefab had.
			v3PillowLocPos.z = 0.0f;

			m_ptrPillowRide.transform.localPosition = v3PillowLocPos;
		
			break;

		case ERideType.Finn:

			GameObject headGOFinn = m_ptrPlayerRideObject.transform.Find("PlayerRidingHead").gameObject;
			OTSprite headSpriteFinn = headGOFinn.GetComponent<OTSprite>();
			
			headSpriteFinn._frameName = "m_Head2";
			
			m_ptrPillowRide = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Player/FinnPillowRide"));
			m_ptrPillowRide.transform.parent = m_ptrPlayerRideObject.transform;
			
			Vector3 PillowLocPosFinn = m_ptrPillowRide.transform.localPosition;
			PillowLocPosFinn.z = 0.0f;
			
			m_ptrPillowRide.transform.localPosition = PillowLocPosFinn;
			
			break;

		default:
		
			break;
		}
	}

	public ERideState GetState()
	{
		return m_eState;
	}

	void OnOutOfScreen(OTObject owner)
	{
		SetState(ERideState.OffScreen);
	}

	public void UpdateColliderSize()
	{
		if(m_ptrPlayerRideObject != null)
		{
			BoxCollider collider = m_ptrPlayerRideObject.GetComponent<BoxCollider>();

			if(collider != null)
			{
				collider.center = new Vector3(-145, 90, 5);
				collider.size = new Vector3(395, 450, 15);
			}

		}
	}
	#region Event_CallBacks

	public void RegisterEvents()
	{
		EventHandler.SharedInstance().AddListener(EventId.EVENT_GAME_PAUSE, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_RESUME_GAMEPLAY, this);	
		EventHandler.SharedInstance().AddListener(EventId.EVENT_POWER_COLLECTED, this);

	}
	
	public void UnRegisterEvents()
	{
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_GAME_PAUSE, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_RESUME_GAMEPLAY, this);	
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_POWER_COLLECTED, this);

	}
	public void EventHandlerCallBack(EventId type , object data)
	{
		switch(type)
		{
		case EventId.EVENT_GAME_PAUSE:
			SetState(ERideState.Pause);
			break;
		case EventId.EVENT_RESUME_GAMEPLAY:

			if(m_ptrPlayerRideObject != null)
			{
				GameObject playerGo = null;

				// The Player child is detached while Play runs and reattached afterwards, so only
				// the ride's own animating sprites are resumed.
				if(m_ptrPlayerRideObject.transform.Find("Player") != null)
				{
					playerGo = m_ptrPlayerRideObject.transform.Find("Player").gameObject;
				}

				if(playerGo != null)
				{
					playerGo.transform.parent = null;
				}

				OTAnimatingSprite[] animSprites = m_ptrPlayerRideObject.GetComponentsInChildren<OTAnimatingSprite>();
				foreach(OTAnimatingSprite animSprite in animSprites)
				{
					animSprite.Play();
				}

				if(playerGo != null)
				{
					playerGo.transform.parent = m_ptrPlayerRideObject.transform;
				}

				// Restores the state from before the pause (Pause itself changed m_ePrevState when
				// it was entered) by direct assignment, so that state's entry, such as the
				// vampire's growth and move, does not run again.
				m_eState = m_ePrevState;
			}

			break;

		case EventId.EVENT_POWER_COLLECTED:
			{
				Hashtable info = data as Hashtable;
				// The event data must be a Hashtable holding int values under category, itemId and
				// level. The level is stored for every collected power, not only the vampire.
				EPowerCategory powerCategory = (EPowerCategory)(int)info["category"];
				int itemId = (int)info["itemId"];
				m_iVampireLevel = (int)info["level"];
				if(powerCategory == EPowerCategory.Specials && itemId == 3)
					 // Vampire is Special: 3
				{
					SetState(ERideState.VampireHelp);
				}

			}
			break;
		}
	}
	
	public void RemoveAnims()
	{
	}

	public void AnimCallback(string animId, AnimState animState, object data = null)
	{
		if (animState == AnimState.Complete)
		{	
			if (animId == "vampireMove")
			{
				SetState(ERideState.OffScreen);
			}
			else if(animId == "moveback")
			{
				m_ptrPlayerRideObject.transform.localScale = m_v3InitialScale;
				m_ptrPillowRide.SetActive(true);

				// The spawned Vampire lives 6 s, 8 s at level 2, 10 s at level 3, and 6 s for any
				// other level.
				float fAddTime = 6.0f;

				if(m_iVampireLevel == 2)
				{
					fAddTime += 2.0f;
				}
				else if(m_iVampireLevel == 3)
				{
					fAddTime += 4.0f;
				}
				GameObject ptrVampire = Instantiate(Resources.Load("Prefabs/PowerUps/Vampire")) as GameObject;
				if(ptrVampire != null)
				{
					ptrVampire.GetComponent<Vampire>().LifeTime = fAddTime;
				}

			}
		}
	}
	#endregion
}
