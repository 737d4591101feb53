/*
 * Runs a timed helper that flies in, follows a marker and then leaves. Start raises the global
 * LordPower and SpecialPower flags and subscribes to pause and resume. Init must then be called,
 * because Update does nothing until DelayedInit sets isInit. DelayedInit rescales the sprite,
 * hides the child Player, enters ComingIn and schedules LifeOver after lifeTime seconds. Update
 * eases the object through ComingIn, Idle and MovingOut; the last of these destroys it, and
 * OnDestroy then clears the flags and unsubscribes.
 */
using UnityEngine;
using System;

public class LordPowerup : MonoBehaviour, EventListener
{
	private ELordPowerupState m_eState = ELordPowerupState.None;
	
	private GameObject m_ptrPlayerObject;
	private OTSprite m_otCollider;
	private Vector3 m_vInitialPos;
	public float lifeTime;

	public float m_fPlayerYpos = 0.0f;
	bool isInit = false;
	FFConstants F_CONST;
	float moveSpeed;
	
	// Use this for initialization
	void Start () {

		isInit = false;
		Global.LordPower = true;
		Global.SpecialPower = true;

		F_CONST = Camera.main.GetComponent<FFConstants>();
		moveSpeed = 5.0f;	

		m_otCollider = transform.FindChild("LordColliderOT").GetComponent<OTSprite>();

		RegisterEvents();
	}
	
	/// <summary>
	/// Ends the lifetime by hiding the rider and clearing the flags at once, before the object has
	/// finished leaving; OnDestroy clears the flags again.
	/// </summary>
	void LifeOver()
	{
		EventHandler.SharedInstance().TriggerEvent(
			EventId.EVENT_POWERUP_LORD_PLAYER_HIDE,	
			null);
		m_ptrPlayerObject.SetActive(false);

		SetState(ELordPowerupState.MovingOut);

		Global.LordPower = false;
		Global.SpecialPower = false;
	}

	public void Init()
	{
		// DelayedInit fetches F_CONST itself if Start has not set it yet.
		Invoke("DelayedInit",0.05f);

	}

	public void DelayedInit()
	{
		renderer.enabled = true;
		isInit = true;

		if(F_CONST == null)
		{
			F_CONST = Camera.main.GetComponent<FFConstants>();
		}
		m_ptrPlayerObject = transform.Find("Player").gameObject;
		
		Vector3 vLordMonoScale =  transform.localScale;
		Vector3 vPlayerScale = m_ptrPlayerObject.transform.localScale;
		
		// Both branches widen x by 1.7 and quadruple the animation speed. Only a
		// LordMonochromicorn name also narrows the child Player by 0.68, so the rider's world x
		// scale becomes 1.7 × 0.68 ≈ 1.16 of its original.
		if(gameObject.name.Contains("LordMonochromicorn"))
		{
			vLordMonoScale.x = 1.7f * vLordMonoScale.x;	
			vPlayerScale.x = 0.68f * vPlayerScale.x;	
			
			GetComponent<OTAnimatingSprite>()._speed *= 4; 
		}
		else
		{
			vLordMonoScale.x = 1.7f * vLordMonoScale.x;	
			GetComponent<OTAnimatingSprite>()._speed *= 4; 
		}
		
		vLordMonoScale.y = 1.3f * vLordMonoScale.y;	
		
		transform.localScale = vLordMonoScale;
		m_ptrPlayerObject.transform.localScale = vPlayerScale;
		
		m_ptrPlayerObject.SetActive(false);
		
		m_vInitialPos = F_CONST.LordMonoChromicorn_Idle.position;
		// Only y is applied to the transform here. The marker's x is reached later by the ComingIn
		// easing, starting from 130 units below m_fPlayerYpos.
		m_vInitialPos.y = m_fPlayerYpos - 130;
		moveSpeed = 5.0f;	
		
		Vector3 pos = transform.position;
		pos.y = m_vInitialPos.y;
		transform.position = pos;
		
		SetState(ELordPowerupState.ComingIn);

		Invoke("LifeOver", lifeTime);
	}
	
	// Update is called once per frame
	public void Update () {
		if(isInit)
		{
			switch(m_eState)
			{
			case ELordPowerupState.ComingIn:
				
				Vector3 v3CurPos = transform.position;
				
				// Lerp with t = deltaTime × moveSpeed covers a fraction of the remaining gap each
				// frame (about 8% at 60 fps with speed 5), so the gap only shrinks toward zero.
				// The switch therefore happens within 100 units, showing the rider once, 200 units
				// right of the idle marker, and slowing to speed 2.
				if( Vector3.Distance(m_vInitialPos, v3CurPos) < 100.0f && 
				   m_ptrPlayerObject.activeSelf == false )
				{
					Vector3 v3PlayerPos = F_CONST.LordMonoChromicorn_Idle.position;
					v3PlayerPos.x += 200;
					
					EventHandler.SharedInstance().TriggerEvent(
						EventId.EVENT_POWERUP_LORD_PLAYER_SHOW,	
						v3PlayerPos);
					
					m_ptrPlayerObject.SetActive(true);
					
					moveSpeed = 2.0f;
					SetState(ELordPowerupState.Idle);
				}
				else
				{
					transform.position = Vector3.Lerp(v3CurPos, m_vInitialPos, Time.deltaTime * moveSpeed);
				}
				
				break;
				
			case ELordPowerupState.Idle:
				
				Vector3 v3IdlePos = transform.position;
				
				Vector3 targetPos = F_CONST.LordMonoChromicorn_Idle.position;
				targetPos.x += 200;
				
				// The target is re-read every frame, so the lord follows the marker if it moves;
				// the 1 unit dead zone stops endless tiny steps.
				if(Vector3.Distance(targetPos, v3IdlePos) > 1.0f)
				{
					transform.position = Vector3.Lerp(v3IdlePos, targetPos, Time.deltaTime * moveSpeed);
				}
				break;
				
			case ELordPowerupState.MovingOut:
				
				Vector3 v3MovePos = transform.position;
				
				Vector3 MovetargetPos = F_CONST.LordMonoChromicorn_End.position;
				
				// The easing never lands exactly, so the object is destroyed once it is within 1
				// unit of the end marker.
				if(Vector3.Distance(MovetargetPos, v3MovePos) > 1.0f)
				{
					transform.position = Vector3.Lerp(v3MovePos, MovetargetPos, Time.deltaTime * moveSpeed);
				}
				else
				{
				
					Destroy(gameObject);	
				}
				break;

			default:
			break;
			}
		}
	}
	
	void OnDestroy()
	{
		Global.SpecialPower = false;
		Global.LordPower = false;

		UnRegisterEvents();
	}

	public void SetState(ELordPowerupState state)
	{
		ELordPowerupState eOldState = m_eState;
		
		m_eState = state;
		
		// Entry actions run only on a real change. MovingOut is the only state with one: it turns
		// off the collider so the leaving lord no longer collides.
		if(eOldState != m_eState)
		{
			StateChange();
		}
	}
	
	private void StateChange()
	{
		switch(m_eState)
		{
			
		case ELordPowerupState.ComingIn:
	
			break;
			
		case ELordPowerupState.Idle:

			break;
			
		case ELordPowerupState.MovingOut:
		
			m_otCollider.collidable = false;

			break;
			
		default:
			break;
		}
	}

	#region Event Callbacks

	public void RegisterEvents()
	{
		EventHandler.SharedInstance().AddListener(EventId.EVENT_GAME_PAUSE, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_RESUME, this);	

	}
	
	public void UnRegisterEvents()
	{
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_GAME_PAUSE, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_RESUME, this);	

	}

	/// <summary>
	/// Pause and resume are received but change nothing here.
	/// </summary>
	public void EventHandlerCallBack(EventId type , object data)
	{
		switch(type)
		{
		case EventId.EVENT_GAME_PAUSE:
			break;
		case EventId.EVENT_RESUME:
			break;

		default:
			break;
		}
	}
	#endregion
}
