using UnityEngine;

/// <summary>
/// Bird enemy. Only BirdOne is set up here; any other type leaves m_ptrGameObject unset before it
/// is used below.
/// </summary>
public class EnemyBird : Enemy
{
    bool isFirstColliderUpdateDone = false;

    public EnemyBird()
    {
    }
    
    public override void Update()
    {
        base.Update();
        
        // The collider is resized once, on the first Update after spawn.
        if (!isFirstColliderUpdateDone)
        {
            isFirstColliderUpdateDone = true;
            UpdateColliderSize();
        }
    }
    /// <summary>
    /// When we assign / change a type, this function is called.
    /// </summary>
    protected override void TypeChange()
    {
        switch (m_eType)
        {
            
            case EEnemyType.BirdOne:
                m_ptrGameObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/EnemyBirdOne"));
                idleXrange = 4.0f;
                idleXspeed = 1.2f;
                idleXvalue = idleXrange;
                idleYrange = 4.0f;
                idleYspeed = 0.2f;
                idleYvalue = idleYrange;
                m_iHealth = 3;
                // Same band conversion as the bats: 20% to 50% of screen height, turned into world
                // y.
                minYpos = 0.2f * Screen.height;
                maxYpos = 0.5f * Screen.height;
                Vector3 minY = Helper.GetWorldPosForScreenPoint(new Vector3(0.0f, minYpos, m_ptrGameObject.transform.position.z));
                Vector3 maxY = Helper.GetWorldPosForScreenPoint(new Vector3(0.0f, maxYpos, m_ptrGameObject.transform.position.z));
                minYpos = minY.y;
                maxYpos = maxY.y;
                break;
            default: break;
        }
        Vector3 pos = m_ptrGameObject.transform.position;
        idleXstart = pos.x;
        idleYstart = pos.y;
    }

    /// <summary>
    /// Override for End Bump Back
    /// </summary>
    protected override void EndBumpBack()
    {
        idleXspeed = 0.4f;
        idleXrange = 16.0f;
        idleXvalue = idleXspeed;
        // The anchor x comes from screen width, not from the bird's current position, so after
        // recovery the bird hovers around the world x at 16% of the screen's width.
        idleXstart = Helper.GetWorldPosForScreenPoint(new Vector3(0.16f * Screen.width, 0.0f, m_ptrGameObject.transform.position.z)).x;

        OTSprite otS = m_ptrGameObject.GetComponent<OTSprite>();
        otS.rotation = 0.0f;

        SetState(EEnemyState.Idle);
    }

    public void UpdateColliderSize()
    {
        if (m_ptrGameObject != null)
        {

            BoxCollider otColl = m_ptrGameObject.GetComponent<BoxCollider>();
            Vector3 s = otColl.size;

            // A fixed 106 by 105 box, whatever the prefab's own size.
            s.x = 106.0f;
            s.y = 105.0f;
            otColl.size = s;
        }
    }
}
