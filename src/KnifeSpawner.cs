/*
 * Drops knives from just above the screen every 0.1 seconds for LifeTime seconds and then destroys
 * itself. A player-falling or game-over event destroys it sooner. Each knife is parented under the
 * object named "RootObject". While the spawner exists, Global.SpecialPower stays true, and
 * OnDestroy clears that flag and removes the listeners.
 */
using UnityEngine;

public class KnifeSpawner : MonoBehaviour, EventListener
{
    public float	LifeTime;

    float m_fSpawnTimer;

    Vector2 PositionToSetKnife;

	public GameObject	m_ptrRootObject;

    // Use this for initialization    
    void Start()
    {
        Global.SpecialPower = true;

		Destroy(gameObject, LifeTime);

		RegisterEvents();

		// The inspector value is replaced here, and SpawnKnives relies on it. Update only runs
		// after Start, so the reference is set before the first spawn.
		m_ptrRootObject = GameObject.Find("RootObject");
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

        if (m_fSpawnTimer > 0.1f)
        {
            SpawnKnives();

            m_fSpawnTimer = 0.0f; 
        }
    }

    void SpawnKnives()
    {
        // Knives spawn 6 pixels above the top edge. Across the width they span from
        // Screen.width/9.7 to Screen.width/1.05, which on a 1000-pixel-wide screen is about pixel
        // 103 to 952.
        Vector2 point = Helper.GetWorldPosForScreenPoint(new Vector2(Screen.width / 9.7f, Screen.height + 6));

        Vector2 point2 = Helper.GetWorldPosForScreenPoint(new Vector2(Screen.width / 1.05f, Screen.height + 6));

        // Only x is random; every knife starts at the same height.
        PositionToSetKnife = new Vector2(Random.Range(point.x, point2.x), point.y);


        GameObject newPlayer = Instantiate(Resources.Load("Prefabs/PowerUps/Knife"), PositionToSetKnife, Quaternion.identity) as GameObject; 

        newPlayer.GetComponent<OTSprite>().position = PositionToSetKnife;

		// Parenting makes each knife move along with the root object.
		newPlayer.transform.parent = m_ptrRootObject.transform;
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
