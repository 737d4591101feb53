/*
 * Sets up the gum enemy variants and replaces the base x idle motion with a steady leftward drift
 * plus a damped offset. TypeChange loads each variant's prefab and seeds its Y idle values; for
 * green and yellow it also pre-runs the Y idle step. Update resets green and yellow range and
 * value to 7 once the range falls below 2 left of x 600.
 */
using UnityEngine;

public class EnemyGum : Enemy {
	#region Initialization
	protected override void TypeChange ()
	{
		switch (m_eType) {
			case EEnemyType.GreenGum :
				m_ptrGameObject = (GameObject)(Instantiate (Resources.Load("Prefabs/Enemy/EnemyGumOne")));
				idleYrange = Const.ENEMY_GREENGUM_IDLE_Y_RANGE;
				// For example, a range of 8 starts the value at 8/7, about 1.14.
				idleYvalue = idleYrange / (idleYrange-1f);
				for(int i =0; i < 300; i++) YIdlePosition();
				break;
			case EEnemyType.RedGum :
				m_ptrGameObject = (GameObject)(Instantiate (Resources.Load("Prefabs/Enemy/EnemyGumRed")));
				idleYrange = Const.ENEMY_REDGUM_IDLE_Y_RANGE;
				idleYspeed = Const.ENEMY_REDGUM_IDLE_Y_SPEED;
				idleYvalue = idleYrange;
				m_iHealth = 2;
				break;
			case EEnemyType.YellowGum :
				m_ptrGameObject = (GameObject)(Instantiate (Resources.Load("Prefabs/Enemy/EnemyGumYellow")));
				idleYrange = Const.ENEMY_YELLOWGUM_IDLE_Y_RANGE;
				idleYvalue = idleYrange / (idleYrange-1f);
				for(int i =0; i < 200; i++) YIdlePosition();
				break;
			default:
				break;
			}
			Vector3 pos = m_ptrGameObject.transform.position;
			idleXstart = pos.x;
			idleYstart = pos.y;
	}
	#endregion

	#region Update methods
	
	#region void Update()
	public override void Update ()
	{
		base.Update ();
		//necessary to avoid a random out of bound issue
		switch (m_eType) {
			
			case EEnemyType.GreenGum:
			case EEnemyType.YellowGum:
				if(idleYrange<2){
					if(m_ptrGameObject.transform.position.x<600)
					{
						idleYrange = 7f;
						idleYvalue = 7f;
					}
				}
				break;
			default:
			break;
			}
	}
	
	#endregion
	#endregion
	protected override void XIdlePosition ()
	{
    	Vector3 tmpPosition = m_ptrGameObject.transform.position;
		// Each call moves the gum left by 1.5 times the offset plus 350 units per second, so the
		// drift continues even when the offset is zero.
		tmpPosition.x -= (idleXvalue*1.5f + 350f * Time.deltaTime);
		tmpPosition.z = -8;
		m_ptrGameObject.transform.position = tmpPosition;
    	// Dividing by 1.1 damps the offset, and the clamps at -range/1.1 and range/1.1 limit it on
    	// each side of the start x.
    	if (tmpPosition.x > idleXstart)
    	{
        	idleXvalue = Max ((idleXvalue- idleXspeed)/1.1f, -idleXrange/1.1f);
    	}
    	else
    	{
        	idleXvalue = Min((idleXvalue-idleXspeed)/1.1f, idleXrange/1.1f);
    	}
	}
}
