/*
 * Builds three butterfly enemies on Enemy. TypeChange loads the prefab for the type and sets a
 * vertical bob, health and a vertical band derived from screen height, then gives every type the
 * same horizontal range and speed around its spawn point. EndBumpBack sets a fresh idle pattern
 * per type, partly random for ButterflyTwo and ButterflyThree, clamps its vertical anchor near the
 * band and returns to Idle. AddDestroyAnimations attaches death effects and a hidden, type-scaled
 * alert circle whose prefab depends on the selected player.
 */
using UnityEngine;
using Random = UnityEngine.Random;


public class EnemyButterfly : Enemy
{
    public EnemyButterfly()
    {
    }

    /// <summary>
    /// When we assign / change a type, this function is called.
    /// </summary>
    protected override void TypeChange()
    {        
        switch (m_eType)
        {
            case EEnemyType.ButterflyOne:
                
				m_ptrGameObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/EnemyButterflyOne"));
                idleYrange = 4.0f;
                idleYspeed = 0.4f;
                idleYvalue = idleYrange;
                // ButterflyOne's band spans 0.375 to 0.5 of the screen height, 300 to 400 on an
                // 800-pixel screen. Both ends are then replaced by the y of the point
                // Helper.GetWorldPosForScreenPoint returns at the butterfly's z.
                minYpos = 0.375f * Screen.height;
                maxYpos = 0.5f * Screen.height;
                Vector3 minY = Helper.GetWorldPosForScreenPoint(new Vector3(0.0f, minYpos, m_ptrGameObject.transform.position.z));
                Vector3 maxY = Helper.GetWorldPosForScreenPoint(new Vector3(0.0f, maxYpos, m_ptrGameObject.transform.position.z));
                minYpos = minY.y;
                maxYpos = maxY.y;
                m_iHealth = 4;
                break;
            case EEnemyType.ButterflyTwo:
                
				m_ptrGameObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/EnemyButterflyTwo"));
                idleYrange = 4.0f;
                idleYspeed = 0.64f;
                idleYvalue = idleYrange;
                // ButterflyTwo has the widest band, 0.375 to 0.625 of the height, and the fastest
                // vertical speed.
                minYpos = 0.375f * Screen.height;
                maxYpos = 0.625f * Screen.height;
                Vector3 minY1 = Helper.GetWorldPosForScreenPoint(new Vector3(0.0f, minYpos, m_ptrGameObject.transform.position.z));
                Vector3 maxY1 = Helper.GetWorldPosForScreenPoint(new Vector3(0.0f, maxYpos, m_ptrGameObject.transform.position.z));
                minYpos = minY1.y;
                maxYpos = maxY1.y;
                m_iHealth = 5;
                break;
            case EEnemyType.ButterflyThree:
                
				m_ptrGameObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/EnemyButterflyThree"));
                idleYrange = 4.0f;
                idleYspeed = 0.4f;
                idleYvalue = idleYrange;
                // ButterflyThree sits lowest, from 0.25 to 0.375 of the height.
                minYpos = 0.25f * Screen.height;
                maxYpos = 0.375f * Screen.height;
                Vector3 minY2 = Helper.GetWorldPosForScreenPoint(new Vector3(0.0f, minYpos, m_ptrGameObject.transform.position.z));
                Vector3 maxY2 = Helper.GetWorldPosForScreenPoint(new Vector3(0.0f, maxYpos, m_ptrGameObject.transform.position.z));
                minYpos = minY2.y;
                maxYpos = maxY2.y;
                m_iHealth = 5;
                break;

            // For any other type nothing is loaded, and the values below are applied to whatever
            // m_ptrGameObject already holds.
            default: break;
        }
        Vector3 pos = m_ptrGameObject.transform.position;
        idleXstart = pos.x;
        idleYstart = pos.y;
        // These are set after the switch, so all three types share an x range of 6 and a speed of
        // 1.2; idleXvalue is not set here.
        idleXrange = 6.0f;
        idleXspeed = 1.2f;
    }
    /// <summary>
    /// Override for End Bump Back
    /// </summary>
    protected override void EndBumpBack()
    {
        switch(m_eType)
        {
            case EEnemyType.ButterflyOne:
                Vector3 pos1 = m_ptrGameObject.transform.position;
                idleYspeed *= 2.5f;

                // The range is multiplied rather than assigned, so it grows with each bump: 4
                // becomes 4.8, then 5.76.
                idleYrange *= 1.2f;

                idleYstart = pos1.y;
                idleYspeed = 0.4f;
                idleXrange = 8.0f;
                idleXspeed = 1.6f;
                // The new horizontal anchor lies 80 units left of where the bump ended.
                idleXstart = pos1.x - 80.0f;

                // Clamps to the band widened by 24 on each side; with a band of 100 to 300, a
                // height of 20 becomes Max(76, Min(324, 20)) = 76.
                idleYstart = Max(minYpos - 24.0f, Min(maxYpos + 24.0f, pos1.y));

                // Both phases restart at their negative extremes.
                idleXvalue = -idleXrange;
                idleYvalue = -idleYrange;

                OTSprite otS = m_ptrGameObject.GetComponent<OTSprite>();
                otS.rotation = 0.0f;

                SetState(EEnemyState.Idle);
                break;
            case EEnemyType.ButterflyTwo:
                Vector3 pos2 = m_ptrGameObject.transform.position;
                // Random.Range over 0 to 8, times 0.1 and 5.5, adds up to 4.4. So the vertical
                // range lands between 4.4 and 8.8, and the horizontal one below between 12 and
                // 16.4.
                idleYrange = 4.4f + 0.1f * UnityEngine.Random.Range(0.0f, 8.0f) * 5.5f; // more rand
                idleYspeed = 0.64f;
                idleXrange = 12.0f + 0.1f * UnityEngine.Random.Range(0.0f, 8.0f) * 5.5f; // more rand
                idleXspeed = 0.64f;
                // Unlike ButterflyOne, the horizontal anchor is the current x with no offset.
                idleXstart = pos2.x;
                idleYstart = Max(minYpos - 24.0f, Min(maxYpos + 24.0f, pos2.y));

                idleXvalue = -idleXrange;
                idleYvalue = -idleYrange;

                OTSprite otS1 = m_ptrGameObject.GetComponent<OTSprite>();
                otS1.rotation = 0.0f;

                SetState(EEnemyState.Idle);
                break;
            case EEnemyType.ButterflyThree:
                Vector3 pos3 = m_ptrGameObject.transform.position;
                // Without the 5.5 factor the random part adds at most 0.8, giving a vertical range
                // of 4.8 to 5.6 and a horizontal range of 10 to 10.8.
                idleYrange = 4.8f + 0.1f * UnityEngine.Random.Range(0.0f, 8.0f); // more rand
                idleYspeed = 0.4f;
                idleXrange = 10.0f + 0.1f * UnityEngine.Random.Range(0.0f, 8.0f); // more rand
                idleXspeed = 0.4f;
                idleXstart = pos3.x;
                idleYstart = Max(minYpos - 24.0f, Min(maxYpos + 24.0f, pos3.y));

                idleXvalue = -idleXrange;
                idleYvalue = -idleYrange;

                OTSprite otS2 = m_ptrGameObject.GetComponent<OTSprite>();
                otS2.rotation = 0.0f;

                SetState(EEnemyState.Idle);
                break;
            // Any other type leaves every idle value as it was and does not change state.
            default: break;
        }
    }

    /// <summary>
    /// Add Destory Animations 
    /// </summary>
    public override void AddDestroyAnimations()
    {
        if (m_ptrGameObject != null)
        {
            // Both effect objects are parented to the butterfly at local position zero, so they
            // move with it and are destroyed with it.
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
                // Fionna gets AlertCircle2 and Finn gets AlertCircle, with the same scale per
                // type. For any other player type no circle is made and m_ptrAlertCircle keeps its
                // previous value.
                if (m_eType == EEnemyType.ButterflyThree)
                {
                    GameObject watchOutt = ((GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/AlertCircle2")));
                    watchOutt.name = "alertCircle";
                    watchOutt.transform.parent = m_ptrGameObject.transform;
                    watchOutt.transform.localPosition = Vector3.zero;

                    // ButterflyThree's circle gets zero scale, so it has no visible size.
                    watchOutt.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);

                    // Created inactive and stored in m_ptrAlertCircle; nothing in this class
                    // activates it.
                    watchOutt.SetActive(false);
                    m_ptrAlertCircle = watchOutt;
                }
                if (m_eType == EEnemyType.ButterflyTwo)
                {
                    GameObject watchOutt = ((GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/AlertCircle2")));
                    watchOutt.name = "alertCircle";
                    watchOutt.transform.parent = m_ptrGameObject.transform;
                    watchOutt.transform.localPosition = Vector3.zero;

                    // ButterflyTwo's circle is a little larger than ButterflyOne's: 1.3 by 1.2
                    // against 1.2 by 1.1.
                    watchOutt.transform.localScale = new Vector3(1.3f, 1.2f, 0.0f);

                    watchOutt.SetActive(false);
                    m_ptrAlertCircle = watchOutt;
                
                }
                if (m_eType == EEnemyType.ButterflyOne)
                {
                    GameObject watchOutt = ((GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/AlertCircle2")));
                    watchOutt.name = "alertCircle";
                    watchOutt.transform.parent = m_ptrGameObject.transform;
                    watchOutt.transform.localPosition = Vector3.zero;

                    watchOutt.transform.localScale = new Vector3(1.2f, 1.1f, 0.0f);

                    watchOutt.SetActive(false);
                    m_ptrAlertCircle = watchOutt;

                }
            }
            else if (Main.m_eCurrentSelectedPlayerType == EPlayerType.Finn)
            {
                // The same three cases are checked separately; since m_eType holds one value, at
                // most one circle is created.
                if (m_eType == EEnemyType.ButterflyThree)
                {
                    GameObject watchOut = ((GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/AlertCircle")));
                    watchOut.name = "alertCircle";
                    watchOut.transform.parent = m_ptrGameObject.transform;
                    watchOut.transform.localPosition = Vector3.zero;

                    watchOut.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);

                    watchOut.SetActive(false);
                    m_ptrAlertCircle = watchOut;
                }
                if (m_eType == EEnemyType.ButterflyTwo)
                {
                    GameObject watchOut = ((GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/AlertCircle")));
                    watchOut.name = "alertCircle";
                    watchOut.transform.parent = m_ptrGameObject.transform;
                    watchOut.transform.localPosition = Vector3.zero;

                    watchOut.transform.localScale = new Vector3(1.3f, 1.2f, 0.0f);

                    watchOut.SetActive(false);
                    m_ptrAlertCircle = watchOut;

                }
                if (m_eType == EEnemyType.ButterflyOne)
                {
                    GameObject watchOut = ((GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/AlertCircle")));
                    watchOut.name = "alertCircle";
                    watchOut.transform.parent = m_ptrGameObject.transform;
                    watchOut.transform.localPosition = Vector3.zero;

                    watchOut.transform.localScale = new Vector3(1.2f, 1.1f, 0.0f);

                    watchOut.SetActive(false);
                    m_ptrAlertCircle = watchOut;

                }
                
            }
        }
    }
}
