/*
 * Drives the fairy enemy variants on top of the Enemy base class. TypeChange loads a prefab for
 * each m_eType and records the idle start point, and the later overrides branch on that type.
 * Orange fairies grow from small to medium to big at the end of a bump back, which swaps their
 * sprite frame and size and rebuilds their child animations. A red fairy that dies spawns two
 * black fairies near it. Black fairies replace the base movement with easing toward a random
 * destination that is picked again after a countdown of MoveEnemy calls.
 */
using UnityEngine;

public class EnemyFairies : Enemy {
	
	// Black Fairies Variables
	private Vector3 blackFairiesDelayMovePos;

	/// <summary>
	/// Divisor for the x easing in MoveEnemy. It starts at the default constant and drops by one
	/// per call down to a floor of 6, so the fairy closes a growing share of the x gap.
	/// </summary>
	private float blackFairiesMoveSpeed;
	/// <summary>
	/// Number of MoveEnemy calls left before a new destination is written to
	/// blackFairiesDelayMovePos.
	/// </summary>
	private int delayCount;

	#region Initialization
	/// <summary>
	/// Black fairies also get their speed and countdown reset and a first destination here, which
	/// requires m_ptrGameObject to be instantiated first. The position read after the switch
	/// anchors the inherited idle motion.
	/// </summary>
	protected override void TypeChange ()
	{
		switch (m_eType) {
			case EEnemyType.BlueFairies :
				m_ptrGameObject = (GameObject)(Instantiate (Resources.Load("Prefabs/Enemy/EnemyFairiesBlue")));
				break;
			case EEnemyType.OrangeFairiesSmall :
				m_ptrGameObject = (GameObject)(Instantiate (Resources.Load("Prefabs/Enemy/EnemyFairiesOrange1")));
				m_iHealth = 3;
				break;
			case EEnemyType.OrangeFairiesMedium :
				m_ptrGameObject = (GameObject)(Instantiate (Resources.Load("Prefabs/Enemy/EnemyFairiesOrange2")));
				break;
			case EEnemyType.OrangeFairiesBig :
				m_ptrGameObject = (GameObject)(Instantiate (Resources.Load("Prefabs/Enemy/EnemyFairiesOrange3")));
				break;
			case EEnemyType.RedFairies :
				m_ptrGameObject = (GameObject)(Instantiate (Resources.Load("Prefabs/Enemy/EnemyFairiesRed")));
				break;
			case EEnemyType.BlackFairies:
				m_ptrGameObject = (GameObject)(Instantiate (Resources.Load("Prefabs/Enemy/EnemyFairiesBlack")));
				m_iHealth = 3;
				blackFairiesMoveSpeed = Const.ENEMY_BLACK_FAIRIES_DEFAULT_MOVESPEED;
				delayCount = Const.ENEMY_BLACK_FAIRIES_DEFAULT_DELAYCOUNT;
				findBlackFairiesDestinationPosition ();
				break;
			default:
				break;
		}
		Vector3 pos = m_ptrGameObject.transform.position;
		idleXstart = pos.x;
		idleYstart = pos.y;
	}

    /// <summary>
    /// Small becomes medium and medium becomes big before the base handling runs, so an orange
    /// fairy grows at most two steps and big ones stay big.
    /// </summary>
    protected override void EndBumpBack()
    {
        if (m_eType == EEnemyType.OrangeFairiesSmall)
        {
            ChangeFairiesToEnemyType(EEnemyType.OrangeFairiesMedium);
        }
        else if(m_eType == EEnemyType.OrangeFairiesMedium)
        {
            ChangeFairiesToEnemyType(EEnemyType.OrangeFairiesBig);
        }
        base.EndBumpBack();
    }

    private void ChangeFairiesToEnemyType(EEnemyType newType)
    {
        OTSprite sprite = m_ptrGameObject.GetComponent<OTSprite>();
        string spriteName = sprite.name;
        // Despite its name, this holds the sprite's position. It is written back after the new
        // size is set, so the sprite ends where it was.
        Vector2 spriteHalfSize = sprite.position;

        switch (newType)
        {
            case EEnemyType.OrangeFairiesMedium:
                // Frame name e_fairy2b is frame index 27
                sprite.frameName = "e_fairy2b";
                sprite.frameIndex = 27;
                sprite.size = new Vector2(77, 145);
                sprite.position = spriteHalfSize;
                break;
            case EEnemyType.OrangeFairiesBig:
                // Frame name e_fairy2c is frame index 28
                sprite.frameName = "e_fairy2c";
                sprite.frameIndex = 28;
                sprite.size = new Vector2(115, 210);
                sprite.position = spriteHalfSize;
                break;

        }
        // The type changes before AddDestroyAnimations so the new alert gets the new type's scale.
        // Each call adds another set of children and points m_ptrAlertCircle at the newest alert.
        m_eType = newType;
        AddDestroyAnimations();
    }

	#endregion

	#region Destroy Methods
	public override void Destroy ()
	{
		// Only a red fairy that is dead spawns black fairies; every other case goes straight to
		// base.Destroy.
		if (m_eType == EEnemyType.RedFairies && IsDead) {
			Vector3 pos1 = m_ptrGameObject.transform.position;
			Vector3 pos2 = m_ptrGameObject.transform.position;
		
			// Offsets are screen-size fractions added to the world position. The first spawn is
			// moved up by its Y fraction and the second is moved down.
			pos1.x += Const.ENEMY_BLACK_FAIRIES_START_X_OFFSET_ONE * Screen.width;
			pos1.y += Const.ENEMY_BLACK_FAIRIES_START_Y_OFFSET_ONE * Screen.height;
		
			pos2.x += Const.ENEMY_BLACK_FAIRIES_START_X_OFFSET_TWO * Screen.width;
			pos2.y -= Const.ENEMY_BLACK_FAIRIES_START_Y_OFFSET_TWO * Screen.height;
		
			EnemyManager.Instance.AddEnemyOnRootObjectAtPosition (pos1, EEnemyType.BlackFairies, "EnemyFairies", 0);
			EnemyManager.Instance.AddEnemyOnRootObjectAtPosition (pos2, EEnemyType.BlackFairies, "EnemyFairies", 0);
		}
        base.Destroy();
	}
	#endregion

	#region Updates
	protected override void MoveEnemy ()
	{
		if (m_eType == EEnemyType.BlackFairies) {
			FFConstants F_CONST = Camera.main.GetComponent<FFConstants>();
			Vector3 pos = m_ptrGameObject.transform.position;
			Vector3 tmpPos = new Vector3(Const.ENEMY_BLACK_FAIRIES_MOVE_X_OFFSET * Screen.width, 0, pos.z);
			// A screen-width fraction converted to world x gives how far from the player the fairy
			// aims.
			float  displacementFactor = Helper.GetWorldPosForScreenPoint(tmpPos).x;
			// Each call closes 1/blackFairiesMoveSpeed of the x gap. For example, with the divisor
			// at 6, a fairy at x 0 aiming at 60 moves to 10.
			pos.x += ( Max(F_CONST.Current_Player.position.x + displacementFactor, blackFairiesDelayMovePos.x) - pos.x) / blackFairiesMoveSpeed;
			pos.y += ( blackFairiesDelayMovePos.y - pos.y ) / Const.ENEMY_BLACK_FAIRIES_MOVE_Y_DIVISIBLE;
			m_ptrGameObject.transform.position = pos;

			blackFairiesMoveSpeed = Max(6, blackFairiesMoveSpeed-1);

			// The reset value is the minimum plus Random.Range(0, n), whose int form excludes n.
			delayCount--;
			if (delayCount == 0) {
				delayCount = Const.ENEMY_BLACK_FAIRIES_MIN_DELAYCOUNT + Random.Range (0, Const.ENEMY_BLACK_FAIRIES_VARIABLE_DELAYCOUNT);
				findBlackFairiesDestinationPosition ();
			}
		} else {
			base.MoveEnemy ();
		}
	}

	/// <summary>
	/// The range is centred on the world origin, not on the fairy. MoveEnemy uses these
	/// screen-scaled values directly as world coordinates.
	/// </summary>
	private void findBlackFairiesDestinationPosition ()
	{
		// store enemy's original position in local variable
		Vector3 enemyPos = m_ptrGameObject.transform.position;
		blackFairiesDelayMovePos.x = Random.Range (-Const.ENEMY_BLACK_FAIRIES_DEST_POS_PERCENTAGE * Screen.width, Const.ENEMY_BLACK_FAIRIES_DEST_POS_PERCENTAGE * Screen.width);
		blackFairiesDelayMovePos.y = Random.Range (-Const.ENEMY_BLACK_FAIRIES_DEST_POS_PERCENTAGE * Screen.height, Const.ENEMY_BLACK_FAIRIES_DEST_POS_PERCENTAGE * Screen.height);

	}
	#endregion

	#region Destroy Animations
    public override void AddDestroyAnimations()
	{
        if (m_ptrGameObject != null)
        {
			GameObject anim = Instantiate(Resources.Load("Prefabs/Enemy/DestroyAnimations/EnemyDestroyAnim")) as GameObject;
			anim.name = "destroyAnim";
			anim.transform.parent = m_ptrGameObject.transform;
			anim.transform.localPosition = Vector3.zero;

			GameObject special = Instantiate(Resources.Load("Prefabs/Enemy/DestroyAnimations/SpecialDestroy")) as GameObject;
			special.name = "specialDestroy";
			special.transform.parent = m_ptrGameObject.transform;
			special.transform.localPosition = Vector3.zero;


			// The alert prefab depends on the chosen player. Any other player type gets no alert,
			// which leaves m_ptrAlertCircle unchanged.
			if (Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna) {
				GameObject alert = Instantiate(Resources.Load("Prefabs/Enemy/AlertCircle2")) as GameObject;
				alert.name = "alertCircle";
				alert.transform.parent = m_ptrGameObject.transform;
				alert.transform.localPosition = Vector3.zero;
                // Scale alert different for each enemy type (since each one is a different size)
                if (m_eType == EEnemyType.OrangeFairiesSmall)
                {
                    alert.transform.localScale = new Vector3(2.3f, 1.3f, 1.2f);
                }
                if (m_eType == EEnemyType.BlueFairies)
                {
                    alert.transform.localScale = new Vector3(2.2f, 1.2f, 1.2f);
                }
                if (m_eType == EEnemyType.OrangeFairiesMedium)
                {
					// A zero scale hides the alert for medium and big orange fairies.
					alert.transform.localScale = new Vector3(0,0,0);
                }
                if (m_eType == EEnemyType.OrangeFairiesBig)
                {
					alert.transform.localScale = new Vector3(0,0,0);
                }
                if (m_eType == EEnemyType.RedFairies)
                {
                    alert.transform.localScale = new Vector3(2.3f, 1.3f, 1.2f);
                }
                if (m_eType == EEnemyType.BlackFairies)
                {
                    alert.transform.localScale = new Vector3(2.3f, 1.3f, 1.2f);
                }


				alert.SetActive(false);
				m_ptrAlertCircle = alert;
			} else if (Main.m_eCurrentSelectedPlayerType == EPlayerType.Finn) {
				GameObject alert = Instantiate(Resources.Load("Prefabs/Enemy/AlertCircle")) as GameObject;
				alert.name = "alertCircle";
				alert.transform.parent = m_ptrGameObject.transform;
				alert.transform.localPosition = Vector3.zero;
                // Scale alert different for each enemy type (since each one is a different size)
                if (m_eType == EEnemyType.OrangeFairiesSmall)
                {
                    alert.transform.localScale = new Vector3(2.3f, 1.3f, 1.2f);
                }
                if (m_eType == EEnemyType.BlueFairies)
                {
                    alert.transform.localScale = new Vector3(2.2f, 1.2f, 1.2f);
                }
                if (m_eType == EEnemyType.OrangeFairiesMedium)
                {
					alert.transform.localScale = new Vector3(0,0,0);
                }
                if (m_eType == EEnemyType.OrangeFairiesBig)
                {
					alert.transform.localScale = new Vector3(0,0,0);
                }
                if (m_eType == EEnemyType.RedFairies)
                {
                    alert.transform.localScale = new Vector3(2.3f, 1.3f, 1.2f);
                }
                if (m_eType == EEnemyType.BlackFairies)
                {
                    alert.transform.localScale = new Vector3(2.3f, 1.3f, 1.2f);
                }
				
				
				alert.SetActive(false);
				m_ptrAlertCircle = alert;
			}
        }
    }
	#endregion
}
