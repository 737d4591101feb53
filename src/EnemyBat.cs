/*
 * Builds the two bat enemies on top of Enemy. TypeChange loads the BigBat or SmallBat prefab and
 * fills the inherited idle, health and vertical-band fields. Update resizes the box collider once,
 * EndBumpBack gives the small bat its own recovery, and AddDestroyAnimations attaches death
 * effects and a hidden alert circle. The resize and the effects both work on m_ptrGameObject, so
 * TypeChange must have set it first.
 */
using UnityEngine;

public class EnemyBat : Enemy
{
    /// <summary>
    /// Set once the collider resize has been attempted, so it happens only on the first Update of
    /// each instance.
    /// </summary>
    bool isFirstColliderUpdateDone = false;

    public EnemyBat()
    {
            
    }

    public override void Update()
    {
        base.Update();

        // Runs after base.Update; the flag is set before the call, so if m_ptrGameObject is still
        // null then, the resize is skipped and never retried.
        if (!isFirstColliderUpdateDone)
        {
            isFirstColliderUpdateDone = true;
            UpdateColliderSize();
        }
    }

    //this is used when creating Type Instance.
    protected override void TypeChange()
    {
        switch (m_eType)
        {
            case EEnemyType.BigBat:

                m_ptrGameObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/EnemyBatTwo"));
                idleXrange = 24.0f;
                idleXspeed = 2.3999999f;
                idleXvalue = idleXrange;
                m_iHealth = 5;
                // The band starts as a fraction of the screen height in pixels, 128 to 320 on a
                // 640-pixel-tall screen. Both ends are then replaced by the y of the point
                // Helper.GetWorldPosForScreenPoint returns at the bat's z.
                minYpos = 0.2f * Screen.height;
                maxYpos = 0.5f * Screen.height;
                Vector3 minY = Helper.GetWorldPosForScreenPoint(new Vector3(0.0f, minYpos, m_ptrGameObject.transform.position.z));
                Vector3 maxY = Helper.GetWorldPosForScreenPoint(new Vector3(0.0f, maxYpos, m_ptrGameObject.transform.position.z));
                minYpos = minY.y;
                maxYpos = maxY.y;
                break;
            case EEnemyType.SmallBat:

                m_ptrGameObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/EnemyBatOne"));
                idleXrange = 2.0f;
                idleXspeed = 0.12f;
                idleXvalue = idleXrange;
                m_iHealth = 2;
                minYpos = 0.375f * Screen.height;
                maxYpos = 0.625f * Screen.height;
                Vector3 minY1 = Helper.GetWorldPosForScreenPoint(new Vector3(0.0f, minYpos, m_ptrGameObject.transform.position.z));
                Vector3 maxY1 = Helper.GetWorldPosForScreenPoint(new Vector3(0.0f, maxYpos, m_ptrGameObject.transform.position.z));
                minYpos = minY1.y;
                maxYpos = maxY1.y;
                break;
            // For any other type no prefab is loaded here, and the spawn anchor below is read from
            // whatever m_ptrGameObject already holds.
            default: break;
        }
        Vector3 m_spawnPos = m_ptrGameObject.transform.position;
        idleXstart = m_spawnPos.x;
        idleYstart = m_spawnPos.y;
    }

    /// <summary>
    /// Override for End Bump Back
    /// </summary>
    protected override void EndBumpBack()
    {
        if (m_eType == EEnemyType.BigBat)
        {
            base.EndBumpBack();
        }
        else 
        {

            Vector3 pos = m_ptrGameObject.transform.position;
            idleYspeed = 1.2f;
            idleYrange = 12.0f;
            // The vertical bob restarts at its low extreme, with range 12 and speed 1.2, around an
            // anchor taken from the current height.
            idleYvalue = -idleYrange;
            // Clamps the anchor to the band widened by 24 on each side. With minYpos 100 and
            // maxYpos 300, a height of 350 gives Max(76, Min(324, 350)) = 324, and a height of 50
            // gives Max(76, 50) = 76.
            idleYstart = Max(minYpos - 24.0f, Min(maxYpos + 24.0f, pos.y));

            OTSprite otS = m_ptrGameObject.GetComponent<OTSprite>();
            otS.rotation = 0.0f;

            SetState(EEnemyState.Idle);  
        }
    }

    public void UpdateColliderSize()
    {
        if (m_ptrGameObject != null)
        {

            BoxCollider otColl = m_ptrGameObject.GetComponent<BoxCollider>();
            Vector3 s = otColl.size;

            // The big bat's box is 106 by 110 and the small bat's 51 by 52; the z size keeps the
            // prefab value.
            s.x = (m_eType == EEnemyType.BigBat) ? 106.0f : 51.0f;
            s.y = (m_eType == EEnemyType.BigBat) ? 110.0f : 52.0f;
            otColl.size = s;
        }
    }

    /// <summary>
    /// Add Destory Animations 
    /// </summary>
    public override void AddDestroyAnimations()
    {
        if (m_ptrGameObject != null)
        {
            // Both effect objects are parented to the bat at local position zero, so they move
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

                if (m_eType == EEnemyType.BigBat)
                {
                    watchOutt.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
                }
                if (m_eType == EEnemyType.SmallBat)
                {
                    watchOutt.transform.localScale = new Vector3(80.0f, 80.0f, 1.2f);
                }

                // The circle is created inactive and kept in m_ptrAlertCircle; nothing in this
                // class activates it.
                watchOutt.SetActive(false);
                m_ptrAlertCircle = watchOutt;
            }
            else if (Main.m_eCurrentSelectedPlayerType == EPlayerType.Finn)
            {
                // Finn uses the AlertCircle prefab where Fionna uses AlertCircle2, with the same
                // per-type scales. For any other player type no circle is created and
                // m_ptrAlertCircle keeps its previous value.
                GameObject watchOut = ((GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/AlertCircle")));
                watchOut.name = "alertCircle";
                watchOut.transform.parent = m_ptrGameObject.transform;
                watchOut.transform.localPosition = Vector3.zero;

                if (m_eType == EEnemyType.BigBat)
                {
                    watchOut.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
                }
                if (m_eType == EEnemyType.SmallBat)
                {
                    watchOut.transform.localScale = new Vector3(80.0f, 80.0f, 1.2f);
                }

                watchOut.SetActive(false);
                m_ptrAlertCircle = watchOut;
            }
        }
    }
}
