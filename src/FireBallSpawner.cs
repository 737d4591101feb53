/*
 * Spawns fireballs at a random height just left of the screen, about once a second, for LifeTime
 * seconds. It then destroys itself. A player-falling or game-over event from the shared event
 * handler destroys it sooner. While it exists it holds Global.SpecialPower true, and OnDestroy
 * clears that flag and removes the listeners.
 */
using UnityEngine;

public class FireBallSpawner : MonoBehaviour, EventListener
{
    public float    LifeTime;

    float m_fSpawnTimer; 
    
    Vector2 PositionToSetFireBall;

    // Use this for initialization    
    void Start()
    {
        Global.SpecialPower = true;

        Destroy(gameObject, LifeTime);

		RegisterEvents();
    }

	void	OnDestroy()
	{
		Global.SpecialPower = false;

		UnRegisterEvents();
	}

    // Update is called once per frame
    void Update()
    {		
        m_fSpawnTimer += Time.deltaTime;

        // The threshold is drawn anew on every frame, so the wait between spawns falls somewhere
        // from 0.9 to 1.2 seconds.
        if (m_fSpawnTimer > Random.Range(0.9f, 1.2f))
        {
            SpawnKnives();

            // Resetting only after a spawn keeps the time counted from the last fireball.
            m_fSpawnTimer = 0.0f; 
        }
    }

    void SpawnKnives()
    {
        // Screen.width - width*1.05 is -5% of the width, just off the left edge. The y range runs
        // from 5% of the height up to the top row: a 1000x800 screen gives x = -50 and y from 40
        // to 799.
        Vector2 point = Helper.GetWorldPosForScreenPoint(new Vector2(Screen.width - (Screen.width * 1.05f), Screen.height - (Screen.height * 0.95f)));

        Vector2 point2 = Helper.GetWorldPosForScreenPoint(new Vector2(Screen.width - (Screen.width * 1.05f), Screen.height - 1));

        PositionToSetFireBall = new Vector2(point.x, Random.Range(point.y, point2.y));


        GameObject newPlayer = Instantiate(Resources.Load("Prefabs/PowerUps/FireBall"), PositionToSetFireBall, Quaternion.identity) as GameObject; 

        // The sprite component gets the same position as the transform.
        newPlayer.GetComponent<OTSprite>().position = PositionToSetFireBall; 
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
		case EventId.EVENT_PLAYER_FALLING:
		case EventId.EVENT_GAME_OVER:
			Destroy(gameObject);
			break;
		}
	}
	
}
