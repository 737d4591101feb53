/*
 * Moves a projectile along its local x axis and destroys it once it is past the right screen edge
 * or touches any collider not named "Player". While it lives, player attack and idle events from
 * the shared event handler attach it to and detach it from the object named "RootObject". The
 * listeners are added in Start and removed in OnDestroy.
 */
using UnityEngine;

public class Bullet : MonoBehaviour, EventListener
{
    public Bullet()
    {
        
    }

	void Start()
	{
		RegisterEvents();
	}

    void Update()
    {        		
		float   SpeedPerSec	=	1000f;

		// The speed is in world units per second, because it is scaled by the frame time.
		transform.Translate((new Vector3(1, 0, 0) * SpeedPerSec) * Time.deltaTime);		

		// The limit is 5% of the screen width past the right edge, converted to world space: a
		// 1000-pixel-wide screen gives pixel 1050.
		Vector3		screenPoint 		= 	Helper.GetWorldPosForScreenPoint(new Vector3(Screen.width * 1.05f, 0, 0));

		if(transform.position.x >= screenPoint.x)
		{
			Destroy(gameObject);
		}        
    }    


	void OnTriggerEnter(Collider col)
	{
        // Any other trigger contact removes the bullet, so only the player can pass through it.
        if(col.name != "Player")
        {
            Destroy(gameObject);
        }
	}

	
	public void RegisterEvents()
	{
		EventHandler.SharedInstance().AddListener(EventId.EVENT_PLAYER_ATTACK, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_PLAYER_IDLE, this);
	}
	
	public void UnRegisterEvents()
	{	
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_PLAYER_ATTACK, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_PLAYER_IDLE, this);
	}
	
	public void EventHandlerCallBack(EventId type, object data)
	{
		switch(type)
		{
		case EventId.EVENT_PLAYER_FALLING:
			Destroy(gameObject);		
			break; 
		case EventId.EVENT_PLAYER_ATTACK:
			SetValuesOnAttack();
			break;
		case EventId.EVENT_PLAYER_IDLE:
			SetValuesAfterAttack();
			break;
		}
	}

	public void SetValuesOnAttack()
	{
		// While parented, the bullet also follows any movement of the root object.
		transform.parent = GameObject.Find("RootObject").transform;
	}
	
	public void SetValuesAfterAttack()
	{
		transform.parent = null;
	}

	void	OnDestroy()
	{
		UnRegisterEvents();
	}
}
