/*
 * Builds the four drone enemies on Enemy. TypeChange loads the prefab for the type. Only
 * NormalDrones and BigDrones set health, and only BigDrones sets a horizontal idle and a vertical
 * band, so Drones and SmallDrones keep whatever idle and health values the fields already hold.
 * For every type the spawn position then becomes the idle anchor, and AddDestroyAnimations
 * attaches death effects plus a hidden alert circle scaled per type.
 */
using UnityEngine;

public class EnemyDrones : Enemy
{
    public EnemyDrones()
    {
    }

    /// <summary>
    /// When we assign / change a type, this function is called.
    /// </summary>
    protected override void TypeChange()
    {
        switch (m_eType)
        {
            case EEnemyType.Drones:
                
				m_ptrGameObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/EnemyDrone1"));
                break;
			case EEnemyType.NormalDrones:
                
				m_ptrGameObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/EnemyDroneNormal"));
                m_iHealth = 2;
				break;
			case EEnemyType.SmallDrones:
                
				m_ptrGameObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/EnemyDroneSmall"));
                break;
			case EEnemyType.BigDrones:
                
				m_ptrGameObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/EnemyDroneBig"));
                // BigDrones drifts over a range of 20 at speed 0.16, starting at the positive
                // extreme.
                idleXrange = 20.0f;
                idleXspeed = 0.16f;
                idleXvalue = idleXrange;
                m_iHealth = 3;
                // The band's screen fractions come from Const. Both ends are multiplied by the
                // screen height in pixels, then replaced by the y of the point
                // Helper.GetWorldPosForScreenPoint returns at the drone's z.
                minYpos = Const.ENEMY_BIGDRONES_YMIN * Screen.height;
                maxYpos = Const.ENEMY_BIGDRONES_YMAX * Screen.height;
                Vector3 minY = Helper.GetWorldPosForScreenPoint(new Vector3(0.0f, minYpos, m_ptrGameObject.transform.position.z));
                Vector3 maxY = Helper.GetWorldPosForScreenPoint(new Vector3(0.0f, maxYpos, m_ptrGameObject.transform.position.z));
                minYpos = minY.y;
                maxYpos = maxY.y;
				break;
            // For any other type no prefab is loaded, and the anchor below is read from whatever
            // m_ptrGameObject already holds.
            default: break;
        }
        Vector3 m_spawnPos = m_ptrGameObject.transform.position;
        idleXstart = m_spawnPos.x;
        idleYstart = m_spawnPos.y;
    }

    /// <summary>
    /// Add Destory Animations 
    /// </summary>
    public override void AddDestroyAnimations()
    {
        if (m_ptrGameObject != null)
        {
            // Both effect objects are parented to the drone at local position zero, so they move
            // with it and are destroyed with it.
            GameObject destroyAnim = ((GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/DestroyAnimations/EnemyDestroyAnim")));
            destroyAnim.name = "destroyAnim";
            destroyAnim.transform.parent = m_ptrGameObject.transform;
            destroyAnim.transform.localPosition = Vector3.zero;

            GameObject specialPoofs = ((GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/DestroyAnimations/SpecialDestroy")));
            specialPoofs.name = "specialDestroy";
            specialPoofs.transform.parent = m_ptrGameObject.transform;
            specialPoofs.transform.localPosition = Vector3.zero;

            // Very important if (else if) changes used - additional Player types might need to be added here.
            if (Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna)
            {

                GameObject watchOutt = ((GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/AlertCircle2")));
                watchOutt.name = "alertCircle";
                watchOutt.transform.parent = m_ptrGameObject.transform;
                watchOutt.transform.localPosition = Vector3.zero;

                // NormalDrones and SmallDrones share a scale of 1.3, 1.8, 1.2; Drones uses the
                // same x and y with z 0.
                if (m_eType == EEnemyType.NormalDrones)
                {
                    watchOutt.transform.localScale = new Vector3(1.3f, 1.8f, 1.2f);
                }
                if (m_eType == EEnemyType.SmallDrones)
                {
                    watchOutt.transform.localScale = new Vector3(1.3f, 1.8f, 1.2f);
                }
                // BigDrones' circle gets zero scale, so it has no visible size.
                if (m_eType == EEnemyType.BigDrones)
                {
                    watchOutt.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
                }
                if (m_eType == EEnemyType.Drones)
                {
                    watchOutt.transform.localScale = new Vector3(1.3f, 1.8f, 0.0f);
                }

                // Created inactive and stored in m_ptrAlertCircle; nothing in this class activates
                // it.
                watchOutt.SetActive(false);
                m_ptrAlertCircle = watchOutt;
            }
            else if (Main.m_eCurrentSelectedPlayerType == EPlayerType.Finn)
            {
                // Finn gets the AlertCircle prefab with the same per-type scales. For any other
                // player type no circle is created and m_ptrAlertCircle keeps its previous value.
                GameObject watchOut = ((GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/AlertCircle")));
                watchOut.name = "alertCircle";
                watchOut.transform.parent = m_ptrGameObject.transform;
                watchOut.transform.localPosition = Vector3.zero;

                if (m_eType == EEnemyType.NormalDrones)
                {
                    watchOut.transform.localScale = new Vector3(1.3f, 1.8f, 1.2f);
                }
                if (m_eType == EEnemyType.SmallDrones)
                {
                    watchOut.transform.localScale = new Vector3(1.3f, 1.8f, 1.2f);
                }
                if (m_eType == EEnemyType.BigDrones)
                {
                    watchOut.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
                }
                if (m_eType == EEnemyType.Drones)
                {
                    watchOut.transform.localScale = new Vector3(1.3f, 1.8f, 0.0f);
                }

                watchOut.SetActive(false);
                m_ptrAlertCircle = watchOut;
            }
        }
    }
}
