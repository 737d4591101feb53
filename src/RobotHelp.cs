/*
 * Runs a helper robot for LifeTime seconds. It fires a missile from the spawner's position every
 * 0.6 seconds and bounces vertically between y -250 and 250 at 2 units a frame. On a player-idle
 * event it first steps left and then back to x -400. A player-falling or game-over event destroys
 * it early. While it exists it holds Global.SpecialPower true. The listeners are added at the end
 * of Start and removed in OnDestroy.
 */
using UnityEngine;

public class RobotHelp : MonoBehaviour, EventListener
{
    const float TIMEINTERVAL_FOR_NEXTMISSILE = 0.6f;

    public float LifeTime;

    public GameObject       m_ptrRobot;
        
    /// <summary>
    /// IDLE is -1, so MOVE and BACK take the values 0 and 1.
    /// </summary>
    public enum ERobotState             
    {
        IDLE                    =   -1,
        MOVE,
        BACK
    };
    
    ERobotState m_eState;

    int         m_iDirection;

    ERobotState m_ePrevState;

    public GameObject m_ptrmissile;

    public GameObject m_ptrspawner;

    GameObject m_ptrMissileClone;
    float m_fMissileTimer;

    void Start()
    {
		Global.SpecialPower = true;

        // The field initializers have already run, so ys starts at -2 and the first vertical move
        // is downward.
        ys = -speedY;

		m_eState = ERobotState.IDLE;
        
		// Zeroing the position before adding the offset places the robot object at (-400, this
		// object's y, 0).
		m_ptrRobot.transform.position = new Vector3(0.0f, 0.0f, 0.0f);

		m_ptrRobot.transform.position += new Vector3(-400.0f, transform.position.y, 0.0f);
                       
        Destroy(gameObject, LifeTime);

		RegisterEvents();
    }

	void	OnDestroy()
	{
		Global.SpecialPower = false;

        UnRegisterEvents();		
	}

    
    float ys;
    float y1;
    float y2;
    float xs;
    float speedY = 2.0f;
    float ymin = -250.0f;
    float ymax = 250.0f;
    float xmin = -100.0f;
    float xmax = -250.0f;
    float speedX = 4.0f;

    // Update is called once per frame
    void Update()
    {
        Vector3 point = Helper.GetWorldPosForScreenPoint(new Vector3(Screen.width * 0.5f, 0, 0));
        
        m_fMissileTimer += Time.deltaTime;
        // The timer counts frame time, so missiles come about every 0.6 seconds whatever the frame
        // rate.
        if (m_fMissileTimer > TIMEINTERVAL_FOR_NEXTMISSILE)
        {            
            m_ptrMissileClone = Instantiate(Resources.Load("Prefabs/PowerUps/missile")) as GameObject;

            m_ptrMissileClone.transform.position = m_ptrspawner.transform.position;

            m_fMissileTimer = 0.0f;
        }
        

        // xs counts down the retreat set by SetValuesAfterAttack. Each frame it falls by 4 and the
        // robot steps 4 units left, unless x is already below -560. Once xs is spent, the robot
        // steps right while x is below -400. Starting at -400, ten frames take it to -440, and ten
        // more bring it back to -400.
        if (xs > 0)
        {
            xs -= speedX;

            if (transform.position.x < -560)
            {
                
            }
            else
            {
                transform.position = transform.position + new Vector3(-speedX, 0, 0);
            }
        }
        else if(transform.position.x < -400)
        {
            transform.position = transform.position + new Vector3(+speedX, 0, 0);
        }

        switch (m_eState)
        {
            case ERobotState.IDLE:
                {
                    SetState(ERobotState.MOVE);
                    break;
                }
            case ERobotState.BACK:
                {
                    SetState(ERobotState.MOVE);
                    break;
                }
            case ERobotState.MOVE:
                {
					// Overshooting a limit clamps y to that limit and reverses ys. A step that
					// reaches -252 is set to -250, and the next steps go up by 2.
					transform.position = transform.position + new Vector3(0, ys, 0);

					if (transform.position.y < ymin)
					{
						transform.position = new Vector3(transform.position.x, ymin, 0);
						ys = speedY;
					}
					if (transform.position.y > ymax)
					{
						transform.position = new Vector3(transform.position.x, ymax, 0);
						ys = -speedY;
					}
					break;
                }
        }
    }


    public void SetValuesOnAttack()
    {

    }

    public void SetValuesAfterAttack()
    {
        // A new idle event during a retreat that is still running does not restart the countdown.
        if (xs > 0) return;

        xs = 40.0f;
    }


    /// <summary>
    /// m_ePrevState and StateChange are only updated when the state actually changes.
    /// </summary>
    public void SetState(ERobotState state)
    {
        ERobotState BackUpeState = m_eState;
        m_eState = state;
        if (BackUpeState != m_eState)
        {
            m_ePrevState = BackUpeState;
            StateChange();
        }
    }

    void StateChange()
    {
        switch (m_eState)
        {
            case ERobotState.IDLE:
                break;

            case ERobotState.MOVE:
                break;
        }
    }

	
	public void RegisterEvents()
	{
		EventHandler.SharedInstance().AddListener(EventId.EVENT_PLAYER_FALLING, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_PLAYER_ATTACK, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_PLAYER_IDLE, this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_GAME_OVER, this);
	}
	
	public void UnRegisterEvents()
	{
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_PLAYER_FALLING, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_PLAYER_ATTACK, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_PLAYER_IDLE, this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_GAME_OVER, this);
	}
	
	public void EventHandlerCallBack(EventId type, object data)
	{
		switch(type)
		{
		case EventId.EVENT_PLAYER_FALLING:
		case EventId.EVENT_GAME_OVER:
			Destroy(gameObject);			
			break; 
		// The attack event reaches SetValuesOnAttack; the idle event starts the retreat.
		case EventId.EVENT_PLAYER_ATTACK:
			SetValuesOnAttack();
			break;
		case EventId.EVENT_PLAYER_IDLE:
			SetValuesAfterAttack();
			break;
		}
	}

}
