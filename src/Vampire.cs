/*
 * Flies a vampire on a loop of six straight passes across the screen for LifeTime seconds. The
 * IDLE state advances m_iDirection and switches straight back to MOVE. MOVE rotates the sprite,
 * steps it each frame along its rotated local axis and returns to IDLE once it passes a height
 * limit above or below the screen. The southward pass instead moves it back below the screen and
 * restarts the loop. While the vampire exists it holds Global.SpecialPower true, and destroying it
 * clears both power flags.
 */
using UnityEngine;

public class Vampire : MonoBehaviour, EventListener
{
    /// <summary>
    /// The values are numbered so that adding one from -1 visits north-east, south-west, north,
    /// south-east, north-west and south, in that order.
    /// </summary>
    private const int DIR_NONE		        =	-1;
    private const int DIR_NORTH_EAST		    =	0;
    private const int DIR_SOUTH_WEST			=	1;
    private const int DIR_NORTH_WEST			=	4;
    private const int DIR_SOUTH_EAST			=	3;
    private const int DIR_NORTH			    =	2;
    private const int DIR_SOUTH				=	5;

    public GameObject               m_ptrVampire;

    public enum EVampireState       
    {
        IDLE                        =   -1,
        MOVE
    };

    EVampireState                   m_eState;

    EVampireState                   m_ePrevState;

    /// <summary>
    /// Starts at DIR_NONE (-1), so the first IDLE frame moves it to 0, which is north-east.
    /// </summary>
    int                             m_iDirection;

    public float LifeTime;
	
    // Use this for initialization
    void Start()
    {
		Global.SpecialPower = true;

		m_eState = EVampireState.IDLE;

        m_iDirection = DIR_NONE;

        // The start point lies half a screen height below the bottom, at the horizontal centre.
        // Screen.width / 2 is integer division, so a width of 1001 gives pixel 500.
        transform.position = Helper.GetWorldPosForScreenPoint(new Vector3(Screen.width / 2, -(Screen.height / 2), 0));
        
        Destroy(gameObject, LifeTime);

		RegisterEvents();
    }

	void	OnDestroy()
	{
		Global.SpecialPower = false;

		// This flag is cleared here as well as on the north pass.
		Global.VampirePower = false;

        UnRegisterEvents();		
	}

    // Update is called once per frame
    void Update()
    {

        // When the vampire power flag is set, it stays on only until the north pass begins.
        if (Global.VampirePower)
        {
            if (m_iDirection == DIR_NORTH)
            {
                Global.VampirePower = false;
            }
        }

        switch (m_eState)
        {
            case EVampireState.IDLE:
                {                    
                    // Each finished pass comes back through IDLE, so this increment steps the
                    // direction to the next pass in the loop.
                    m_iDirection += 1;

                    SetState(EVampireState.MOVE);
                    break;
                }  

            case EVampireState.MOVE:
                {
                    if (m_iDirection == DIR_NORTH_EAST)
                    {
                        transform.localRotation = Quaternion.Euler(0, 0, -30);

                        // Translate works in local space by default, so after the -30 degree turn
                        // the (0, 0.9) step points up and to the right. It moves that far every
                        // frame, without frame-time scaling.
                        transform.Translate((new Vector2(0f, 0.9f) * Const.VAMPIRE_MOVE_SPEED));
                                                
                        // Passes going up end at 2.3 screen heights above the bottom. Passes going
                        // down end at -1.3 or -2.3 screen heights, depending on the leg.
                        Vector2 screenPoint = Helper.GetWorldPosForScreenPoint(new Vector2(0f, Screen.height * 2.3f)); 

                        if (transform.position.y >= screenPoint.y)
                        {
                            // The next frame in IDLE moves on to the next direction.
                            SetState(EVampireState.IDLE); 
                        }
                    }
                    else if (m_iDirection == DIR_SOUTH_WEST)
                    {
                        transform.localRotation = Quaternion.Euler(0, 0, +150);

                        transform.Translate((new Vector2(0.1f, 0.9f) * Const.VAMPIRE_MOVE_SPEED));
                       
                        Vector2 screenPoint = Helper.GetWorldPosForScreenPoint(new Vector2(0f, Screen.height * -1.3f));

                        if (transform.position.y <= screenPoint.y)
                        {
                            SetState(EVampireState.IDLE);
                        }
                    }
                    else if (m_iDirection == DIR_NORTH)
                    {
                        transform.localRotation = Quaternion.Euler(0, 0, 0);
                        
                        transform.Translate((new Vector2(0.2f, 0.9f) * Const.VAMPIRE_MOVE_SPEED));
                        Vector2 screenPoint = Helper.GetWorldPosForScreenPoint(new Vector2(0f, Screen.height * 2.3f));

                        if (transform.position.y >= screenPoint.y)
                        {
                            SetState(EVampireState.IDLE);
                        }
                    }
                    else if (m_iDirection == DIR_SOUTH_EAST)
                    {
                        transform.localRotation = Quaternion.Euler(0, 0, -150);

                        transform.Translate((new Vector2(0.2f, 0.9f) * Const.VAMPIRE_MOVE_SPEED));

                        Vector2 screenPoint = Helper.GetWorldPosForScreenPoint(new Vector2(0f, Screen.height * -2.3f));

                        if (transform.position.y <= screenPoint.y)
                        {
                            SetState(EVampireState.IDLE);
                        }
                    }
                    else if (m_iDirection == DIR_NORTH_WEST)
                    {
                        transform.localRotation = Quaternion.Euler(0, 0, +30);
                        
                        transform.Translate((new Vector2(0.1f, 0.8f) * Const.VAMPIRE_MOVE_SPEED));

                        Vector2 screenPoint = Helper.GetWorldPosForScreenPoint(new Vector2(0f, Screen.height * 2.3f));

                        if (transform.position.y >= screenPoint.y)
                        {
                            SetState(EVampireState.IDLE);
                        }
                    }
                    else if (m_iDirection == DIR_SOUTH)
                    {
                        transform.localRotation = Quaternion.Euler(0, 0, 180);
                        
                        transform.Translate((new Vector2(-0.2f, 0.7f) * Const.VAMPIRE_MOVE_SPEED));

                        Vector2 screenPoint = Helper.GetWorldPosForScreenPoint(new Vector2(0f, Screen.height * -2.3f));

                        if (transform.position.y <= screenPoint.y)
                        {
                            // The south pass skips IDLE. It moves the vampire to 1.8 screen
                            // heights below the bottom and sets north-east directly, so the loop
                            // restarts while the state stays MOVE.
                            transform.position = Helper.GetWorldPosForScreenPoint(new Vector2(0f, Screen.height * -1.8f)); 
                            m_iDirection = DIR_NORTH_EAST;
                        }
                    }
                    break;

                }
        }
    }

    /// <summary>
    /// The previous state is recorded only when the state actually changes.
    /// </summary>
    public void SetState(EVampireState state)
    {
        EVampireState BackUpeState = m_eState;
        m_eState = state;
        if (BackUpeState != m_eState)
        {
            m_ePrevState = BackUpeState;
            StateChange();
        }
    }

    public void StateChange()
    {
        switch (m_eState)
        {
            case EVampireState.IDLE:
                break;

            case EVampireState.MOVE:
                break;
        }
    }

	
	public void RegisterEvents()
	{
		EventHandler.SharedInstance().AddListener(EventId.EVENT_PLAYER_FALLING, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_GAME_OVER, this);
	}
	
	public void UnRegisterEvents()
	{
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_PLAYER_FALLING, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_GAME_OVER, this);
	}
	
	public void EventHandlerCallBack(EventId type, object data)
	{
		switch(type)
		{
		// Either event ends the vampire early, and OnDestroy then clears both power flags.
		case EventId.EVENT_PLAYER_FALLING:
		case EventId.EVENT_GAME_OVER:
			Destroy(gameObject);			
			break;
		}
	}

}
