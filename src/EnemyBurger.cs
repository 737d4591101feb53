/*
 * Builds the two burger enemies on Enemy. TypeChange loads a prefab and sets idle and health
 * values; for BurgerTwo it also keeps handles to two child halves. Each MoveEnemy call, after the
 * inherited movement, bobs those halves apart and back together. Only BurgerTwo gets a resized
 * collider on its first Update and its own bump recovery, while both types attach the same death
 * effects and alert circle.
 */
using UnityEngine;

public class EnemyBurger : Enemy
{
    bool isFirstColliderUpdateDone = false;
    GameObject m_ptrBurgerTwoA;
    GameObject m_ptrBurgerTwoB;
    float burgerTwoAVariance_Y = 15.0f;
    float burgerTwoBVariance_Y = -15.0f;
    /// <summary>
    /// Frame counter for the halves' bob, decremented before each test. It runs 59 down to 30 while
    /// the halves move apart and 29 down to 0 while they return, then resets to 60.
    /// </summary>
    int delayCount = 60;

    public EnemyBurger()
    {
    }

    public override void Update()
    {
        base.Update();

        // BurgerOne never resizes and keeps the collider from its prefab.
        if (m_eType == EEnemyType.BurgerTwo && !isFirstColliderUpdateDone)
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

            case EEnemyType.BurgerOne:
                m_ptrGameObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/EnemyBurgerOne"));
                idleXrange = 4.0f;
                idleXspeed = 1.2f;
                idleXvalue = idleXrange;
                m_iHealth = 3;
                break;
            case EEnemyType.BurgerTwo:
                m_ptrGameObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/EnemyBurgerTwo"));
                // The BurgerTwo prefab must have children named BurgerTwoA and BurgerTwoB;
                // otherwise Transform.Find returns null and reading gameObject from it throws.
                m_ptrBurgerTwoA = m_ptrGameObject.transform.Find("BurgerTwoA").gameObject;
                m_ptrBurgerTwoB = m_ptrGameObject.transform.Find("BurgerTwoB").gameObject;
                idleXrange = 12.0f;
                idleXspeed = 0.4f;
                idleXvalue = idleXrange;
                m_iHealth = 5;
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
        if (m_eType == EEnemyType.BurgerTwo)
        {
            // The horizontal phase restarts at the speed value 0.4 rather than at an extreme.
            // idleXstart is left unchanged, so the burger resumes around its old anchor.
            idleXvalue = idleXspeed;
            OTSprite otS = m_ptrGameObject.GetComponent<OTSprite>();
            otS.rotation = 0.0f;
            SetState(EEnemyState.Idle);
        }
        else
        {
            base.EndBumpBack();
        }
    }

    /// <summary>
    /// Moves the Enemy. Overrides Base Method in Enemy class. 
    /// </summary>
    protected override void MoveEnemy()
    {
        // The halves are offset after the inherited movement and in the parent's local space, so
        // their bob rides on top of the whole burger's motion.
        base.MoveEnemy();
        if(m_eType == EEnemyType.BurgerTwo)
        {
            AnimateIndividualBurgers();
        }   
    }

    /// <summary>
    /// Updates the Collider Size.
    /// </summary>
    public void UpdateColliderSize()
    {
        if (m_ptrGameObject != null)
        {
            BoxCollider otColl = m_ptrGameObject.GetComponent<BoxCollider>();
            Vector3 c = otColl.center;

            // Shifts the box up 15 and along z by 6, then sizes it 170 by 160; the size's z keeps
            // the prefab value.
            c.y = 15;
            c.z = 6;
            otColl.center = c;

            Vector3 s = otColl.size;

            s.x = 170.0f;
            s.y = 160.0f;
            otColl.size = s;
        }
    }

    private void AnimateIndividualBurgers()
    {
        // Only called for BurgerTwo, the one type whose half references are set; the guard checks
        // the parent but not the halves.
        if (m_ptrGameObject != null)
        {
            Vector3 BurgerTwoA_Pos = m_ptrBurgerTwoA.transform.localPosition;
            Vector3 BurgerTwoB_Pos = m_ptrBurgerTwoB.transform.localPosition;

            delayCount--;
            if(delayCount >= 30)
            {
                // Each half moves 0.5 per frame for 30 frames per phase, 15 units out and then 15
                // back, so the pair returns to its starting offsets every 60 frames.
                BurgerTwoA_Pos.y += 0.5f;
                BurgerTwoB_Pos.y -= 0.5f;
            }
            else if(delayCount < 30)
            {
                BurgerTwoA_Pos.y -= 0.5f;
                BurgerTwoB_Pos.y += 0.5f;
            }

            m_ptrBurgerTwoA.transform.localPosition = BurgerTwoA_Pos;
            m_ptrBurgerTwoB.transform.localPosition = BurgerTwoB_Pos;

            if(delayCount == 0) 
            {
                delayCount = 60;
            }

        }

    }

    /// <summary>
    /// Add Destory Animations 
    /// </summary>
    public override void AddDestroyAnimations()
    {
        if (m_ptrGameObject != null)
        {
            GameObject destroyAnim = ((GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/DestroyAnimations/EnemyDestroyAnim")));
            destroyAnim.name = "destroyAnim";
            destroyAnim.transform.parent = m_ptrGameObject.transform;
            destroyAnim.transform.localPosition = Vector3.zero;

            GameObject specialPoofs = ((GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/DestroyAnimations/SpecialDestroy")));
            specialPoofs.name = "specialDestroy";
            specialPoofs.transform.parent = m_ptrGameObject.transform;
            specialPoofs.transform.localPosition = Vector3.zero;

            // The alert circle is AlertCircle2 whatever the player type, keeps the prefab's scale
            // and is created inactive.
            GameObject watchOutt = ((GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Enemy/AlertCircle2")));
                watchOutt.name = "alertCircle";
                watchOutt.transform.parent = m_ptrGameObject.transform;
                watchOutt.transform.localPosition = Vector3.zero;
                watchOutt.SetActive(false);
                m_ptrAlertCircle = watchOutt;
        }
    }
}
