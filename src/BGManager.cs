/*
 * Runs the scrolling backdrop and the tutorial hints. The constructor instantiates a background
 * prefab chosen by the selected player type, shows the first hint and registers for events on the
 * shared EventHandler. Init sets the riding speed, and Update eases the current speed toward the
 * target and pushes it to three parallax layers. Speed and hint changes arrive through
 * EventHandlerCallBack, and Destroy unregisters.
 */
using UnityEngine;

public class BGManager : EventListener 
{
	public enum EBGState
	{
		None = -1,
		NoHint,
		TapHint,
		MultipleHitHint,
		EnemyPassHint,
		Count
	}
	
	// Private
	private float 				m_fScrollSpeed;
	private float 				m_fTargetScrollSpeed;
	private int 				m_iMoveDir;

	// Private
	private OTFilledSprite		m_otfsSky						= null;
	private OTFilledSprite		m_otfsMountains					= null;
	private OTFilledSprite		m_otfsClouds					= null;
	
	private EBGState			m_eState;
	private bool 				m_bIsPaused;
	
	// Use this for initialization
	public BGManager()
	{
		GameObject prefabObj = null;

		if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Finn)
		{
			prefabObj = (GameObject)MonoBehaviour.Instantiate(Resources.Load("Prefabs/Enviornment/BG_Finn"));
		}
		else
		{
			prefabObj = (GameObject)MonoBehaviour.Instantiate(Resources.Load("Prefabs/Enviornment/BG"));
		}

		if(prefabObj != null)
		{
			m_otfsSky 		= prefabObj.transform.FindChild("sky").GetComponent<OTFilledSprite>();
			m_otfsMountains = prefabObj.transform.FindChild("mountains").GetComponent<OTFilledSprite>();
			m_otfsClouds 	= prefabObj.transform.FindChild("clouds").GetComponent<OTFilledSprite>();
		}
		
		// m_eState still holds its default, NoHint (value 0), so this counts as a change and
		// spawns the tap hint at once; Init's later SetState(TapHint) finds no change and spawns
		// nothing.
		m_bIsPaused = false;
		SetState(EBGState.TapHint);
		
		RegisterEvents();
	}

	// Interface implimentation...
	public void	Init()
	{
		m_bIsPaused = false;
		m_fScrollSpeed = Const.BACKGROUND_SCROLLSPEED_PLAYERRIDING;
		m_fTargetScrollSpeed = Const.BACKGROUND_SCROLLSPEED_PLAYERRIDING;
		m_iMoveDir = 1;
		SetState(EBGState.TapHint);
	}

	// Update is called once per frame
	public void  Update ()
	{
		// Speeding up uses t = target/current * deltaTime * 50, which Mathf.Lerp clamps to 0..1.
		// From 75 toward 130 at deltaTime 0.016, t is 1.39, so the speed jumps straight to 130.
		// With m_iMoveDir at -1, t clamps to 0 and the speed stays put.
		if (m_fScrollSpeed < m_fTargetScrollSpeed) 
		{ 
			m_fScrollSpeed = Mathf.Lerp(m_fScrollSpeed, m_fTargetScrollSpeed, (m_fTargetScrollSpeed / m_fScrollSpeed) * Time.deltaTime *( 50.0f) * m_iMoveDir);
		} 
		else if (m_fScrollSpeed > m_fTargetScrollSpeed) 
		{
			// Slowing down lerps from the target toward the current speed. From 350 to 130 at
			// deltaTime 0.016, t = 0.371 * 0.8 = 0.297, giving 130 + 220 * 0.297 ≈ 195, so the
			// speed decays over several frames.
			m_fScrollSpeed = Mathf.Lerp(m_fTargetScrollSpeed, m_fScrollSpeed, (m_fTargetScrollSpeed / m_fScrollSpeed) * Time.deltaTime *( 50.0f) * m_iMoveDir);	
		}
		
		SetSpeed(m_fScrollSpeed );
	}

	public  void Destroy ()
	{
		UnRegisterEvents();
	}
	
	public void SetState(EBGState state) 
	{
		EBGState eOldState = m_eState;
		m_eState = state;
		
		// Only a real change runs StateChange, so repeating the current state never spawns a
		// second hint.
		if (eOldState != state)
		{
			StateChange();
		}
	}
	
	private void StateChange()
	{
		// Each hint state instantiates its own prefab and plays the same animation state on the
		// first Animator among its children; NoHint spawns nothing.
		switch (m_eState)
		{
			case EBGState.TapHint:
		
				GameObject hintObject = (GameObject)MonoBehaviour.Instantiate(Resources.Load("Prefabs/Hints/TapHint"));
		
				if(hintObject != null)
				{
					hintObject.GetComponentInChildren<Animator>().Play("HintTapAnim");
				}
		
				break;
				
			case EBGState.MultipleHitHint:
				
				GameObject hintObject1 = (GameObject)MonoBehaviour.Instantiate(Resources.Load("Prefabs/Hints/MultipleHint"));
				
				if(hintObject1 != null)
				{
					hintObject1.GetComponentInChildren<Animator>().Play("HintTapAnim");
				}
		
				break;
				
			case EBGState.EnemyPassHint:
				
				GameObject hintObject2 = (GameObject)MonoBehaviour.Instantiate(Resources.Load("Prefabs/Hints/EnemyPassHint"));
				
				if(hintObject2 != null)
				{
					hintObject2.GetComponentInChildren<Animator>().Play("HintTapAnim");
				}
		
				break;
				
			case EBGState.NoHint:
				break;
		}
	}

	public EBGState GetState() 
	{ 
		return m_eState;
	}

	/// <summary>
	/// Registers the events.
	/// </summary>
	public void RegisterEvents()
	{ 
		EventHandler.SharedInstance().AddListener(EventId.EVENT_UPDATE_BG_SPEED, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_HINT_FINISHED, this);
		
		EventHandler.SharedInstance().AddListener(EventId.EVENT_GAME_PAUSE, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_RESUME_GAMEPLAY, this);

		EventHandler.SharedInstance().AddListener(EventId.EVENT_RESUME_GAMEPLAY, this);
		
		EventHandler.SharedInstance().AddListener(EventId.EVENT_PLAYER_FALLING, this);
		
		EventHandler.SharedInstance().AddListener(EventId.EVENT_POWERUP_LORD_PLAYER_SHOW, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_POWERUP_LORD_PLAYER_HIDE, this);
		
		EventHandler.SharedInstance().AddListener(EventId.EVENT_GAME_OVER, this);
	}

	/// <summary>
	/// Uns the register events.
	/// </summary>
	public void UnRegisterEvents()
	{
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_UPDATE_BG_SPEED, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_HINT_FINISHED, this);
		
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_GAME_PAUSE, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_RESUME_GAMEPLAY, this);
		
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_PLAYER_FALLING, this);
		
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_POWERUP_LORD_PLAYER_SHOW, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_POWERUP_LORD_PLAYER_HIDE, this);
		
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_GAME_OVER, this);
	}
	
	/// <summary>
	/// Events the handler call back.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="data">Data.</param>
	public void EventHandlerCallBack(EventId type, object data)
	{
		switch(type)
		{
		
		case EventId.EVENT_UPDATE_BG_SPEED:
		
			// The payload must be a boxed float. A negative value flips the direction and is
			// applied at once rather than eased.
			if(data != null)
			{
				m_fTargetScrollSpeed = (float)data;
				
				if((float)data < 0.0f)
				{ 
					m_iMoveDir = -1;
					m_fScrollSpeed = (float)data;
				}
				else
				{
					// Coming out of reverse resets both speeds to the riding constant and discards
					// the sent value, so -20 followed by 350 leaves the target at 130.
					if(m_iMoveDir < 0)
					{
						m_fScrollSpeed = Const.BACKGROUND_SCROLLSPEED_PLAYERRIDING;
						m_fTargetScrollSpeed = Const.BACKGROUND_SCROLLSPEED_PLAYERRIDING;
					}
					
					m_iMoveDir = 1;
					
				}
			}
			break;
			case EventId.EVENT_HINT_FINISHED:
		
			// Each finished hint advances TapHint to MultipleHitHint to EnemyPassHint to NoHint;
			// at NoHint further events do nothing.
			if(m_eState == EBGState.TapHint)
			{
				SetState(EBGState.MultipleHitHint);
			}
			else if(m_eState == EBGState.MultipleHitHint)
			{
				SetState(EBGState.EnemyPassHint);
			}
			else if(m_eState == EBGState.EnemyPassHint)
			{
				SetState(EBGState.NoHint);
			}
			break;
			
			case EventId.EVENT_GAME_PAUSE:
			m_bIsPaused = true;
			SetSpeed(0.0f);
			break;
			
			case EventId.EVENT_RESUME_GAMEPLAY:
			m_bIsPaused = false;
			break;
			case EventId.EVENT_PLAYER_FALLING:
			// Deactivates the active object named BG if one exists; GameObject.Find skips inactive
			// objects, so later events find nothing.
			GameObject background = GameObject.Find("BG");
			
			if(background != null)
			{
				background.SetActive(false);
			}
			break;
			
			case EventId.EVENT_POWERUP_LORD_PLAYER_SHOW:
			// Only the current speed changes and the target is kept, so Update eases 150 back
			// toward a target of 130.
			m_fScrollSpeed = 150.0f;
			break;
		
			case EventId.EVENT_POWERUP_LORD_PLAYER_HIDE:
			m_fScrollSpeed = 0.5f;
			break;
			
			case EventId.EVENT_GAME_OVER:
			GameObject background1 = GameObject.Find("BG");
			
			if(background1 != null)
			{
				background1.SetActive(false);
			}
			break;
		}
	}

	void SetSpeed(float speed)
	{
		// Layer speeds are per-frame offsets in a 1:2:3 ratio: at speed 130 and deltaTime 0.02,
		// sky, mountains and clouds get 2.6, 5.2 and 7.8.
		if(m_otfsSky != null)
		{
			m_otfsSky.scrollSpeed = new Vector2(speed * Time.deltaTime * 1, 0.0f);
		}

		if(m_otfsMountains != null)
		{
			m_otfsMountains.scrollSpeed = new Vector2(speed * Time.deltaTime * 2, 0.0f);
		}

		if(m_otfsClouds != null)
		{
			m_otfsClouds.scrollSpeed = new Vector2(speed * Time.deltaTime * 3, 0.0f);
		}
	}
	
}
