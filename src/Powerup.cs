/*
 * Runs one collectible power-up that owns a spawned prefab, advanced one step per Update call. The
 * constructor places the prefab just past the right screen edge, sets its icon and moves it from
 * Spwan to Roaming. While roaming it drifts left, wobbles around a moving anchor and blinks an
 * alert circle near the left side. A qualifying collision raises EVENT_POWER_COLLECTED and
 * switches to Collected, which hides the prefab and plays a detached pick-up effect for a fixed
 * number of calls. Leaving the screen or finishing the effect sets health to zero.
 */
using UnityEngine;
using System.Collections;

public class Powerup : EventListener {
	
	private GameObject m_ptrGameObject;
	private GameObject m_ptrPickEffect;
	
	private EPowerupState m_eState;
	private EPowerupType m_eType;
	private EPowerCategory m_eCategory;
	
	private int m_iItemId;
	
	private string m_strDescription;
	
	private OTSprite m_ptrBGSprite;
	private OTSprite m_ptrIconSprite;

	/// <summary>
	/// 1 while alive; StateChange sets it to 0 on OutOfScreen or LifeOver.
	/// </summary>
	public int m_iHealth;
	/// <summary>
	/// Counted in Update calls, not seconds: Collected lasts 70 calls before LifeOver.
	/// </summary>
	private int m_iEffectTime;
	private int m_iPowerLevel;

	/// <summary>
	/// idleXstart and idleYstart are the anchor the object wobbles around, the value fields the
	/// current per-call step, the range fields the largest step and the speed fields how much the
	/// step changes per call.
	/// </summary>
	private float idleXspeed;
	private float idleYspeed;
	private float idleXstart;
	private float idleYstart;
	private float idleXrange;
	private float idleYrange;
	private float idleXvalue;
	private float idleYvalue;

	/// <summary>
	/// World units per second by which the X anchor moves left while roaming.
	/// </summary>
	public float xSpeed;

	/// <summary>
	/// Set by EVENT_PLAYER_ATTACK and cleared by EVENT_PLAYER_IDLE; touching the player collects
	/// the power-up only while it is true.
	/// </summary>
	private bool m_bPlayerAttacked;

	private float m_fBlinkTimer;
	
	public GameObject m_ptrAlertCircle;

  	/// <summary>
  	/// Creates no prefab; only resets state and subscribes to player events.
  	/// </summary>
  	public Powerup () {
		m_eState = EPowerupState.None;
		m_eType = EPowerupType.None;
		RegisterEvents();
	}
  
  	public Powerup (EPowerCategory category, int id) {
		
		m_iItemId = id;
		
		// If the prefab fails to load, everything below is skipped but Init still runs, so the
		// object roams with no visuals.
		m_ptrGameObject = MonoBehaviour.Instantiate (Resources.Load("Prefabs/PowerUps/PowerUp")) as GameObject;

		if (m_ptrGameObject != null){
			
			//Enemy Check Circle
			if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Finn){
					m_ptrAlertCircle =  MonoBehaviour.Instantiate(Resources.Load("Prefabs/Enemy/AlertCircle")) as GameObject;
				}
				else if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna){
					m_ptrAlertCircle =  MonoBehaviour.Instantiate(Resources.Load("Prefabs/Enemy/AlertCircle2")) as GameObject;
				}

				if(m_ptrAlertCircle != null)
				{
					m_ptrAlertCircle.transform.parent = m_ptrGameObject.transform;
					m_ptrAlertCircle.transform.position = Vector3.zero;
					m_ptrAlertCircle.transform.localScale = new Vector3(80,80,0);
					m_ptrAlertCircle.transform.localPosition = new Vector3(0,0,-13);
					m_ptrAlertCircle.SetActive(false);
				}

			m_ptrPickEffect = m_ptrGameObject.transform.FindChild("PickUpEffect").gameObject;
			
			// Integer Random.Range excludes 8, so the start height is 30 to 70 percent of the
			// screen in steps of ten, at 1.2 screen widths, just off the right edge.
			m_ptrGameObject.transform.position = Helper.GetWorldPosForScreenPoint( new Vector3( Screen.width*1.2f, Random.Range(3,8)*Screen.height*0.1f ) );
			
			m_ptrBGSprite = m_ptrGameObject.transform.FindChild("Bg").GetComponent<OTSprite>();
			m_ptrBGSprite.onCollision = OnCollission;
			
			m_ptrIconSprite = m_ptrGameObject.transform.FindChild("Icon").GetComponent<OTSprite>();
			if( m_ptrIconSprite != null ) {
				SetCategory( category );	
			}
			
			UpdateIdleStartPosition();
			
			m_iPowerLevel = Helper.GetPowerLevel(category, id);
			// StateChange turns Spwan straight into Roaming, so the object is roaming when the
			// constructor returns.
			SetState(EPowerupState.Spwan);
		}
		Init();
		RegisterEvents();
  	}
	
	public virtual void AddPowerupToRootObject () {
		if( m_ptrGameObject != null ) {
			m_ptrGameObject.transform.parent = EnemyManager.Instance.m_ptrRootEnemyObject.transform;
		}
	}
	
	private void Init () {
		
		m_iHealth = 1;
		m_iEffectTime = 70;
		
		m_bPlayerAttacked = false;
		
		xSpeed = Const.BONUS_X_SPEED;
		
		//Idle
		idleXrange = 0.1f*Random.Range(8,10);
		idleXspeed = 0.05f;
		idleXvalue = idleXrange;
		
		idleYrange = 0.1f*Random.Range(18,20);
		idleYspeed = 0.05f;
		idleYvalue = idleYrange;
		
		// Only has effect when the prefab was missing; otherwise the state is already Roaming and
		// SetState does nothing.
		SetState( EPowerupState.Roaming );
	}

	public void Update () {
		switch ( m_eState ) {
		case EPowerupState.Spwan:
			
			break;

		case EPowerupState.Roaming:
			
			if(m_ptrBGSprite != null) {
				m_ptrBGSprite.rotation += 0.8f ;

				// Moving the anchor rather than the object lets the wobble ride along with the
				// leftward drift.
				idleXstart -= xSpeed*Time.deltaTime;
				XIdlePosition();
				YIdlePosition();
				
				Vector3 currentPos = m_ptrGameObject.transform.position;
				
				float xLeftMarginPos = Helper.GetWorldPosForScreenPoint( new Vector3( Const.POWER_OUT_OF_SCREEN_MARGIN_X*Screen.width, 0, currentPos.z ) ).x;
				// Half the object's scale is subtracted so it counts as out only once it is fully
				// past the margin.
				float objLeft = xLeftMarginPos - m_ptrGameObject.transform.localScale.x/2.0f;
				
				if( currentPos.x < objLeft ) {
					SetState( EPowerupState.OutOfScreen );	
				}
				
				m_fBlinkTimer += Time.deltaTime;
				
				Vector3 screenPos = Camera.main.WorldToScreenPoint(m_ptrGameObject.transform.position);
				// Because the timer resets after passing 0.2 s, the circle shows for about the
				// first 0.05 s of each cycle, and only while the object is in the left 40 percent
				// of the screen.
				if( ( screenPos.x < ( Screen.width *0.4f ) ) && ( m_fBlinkTimer < 0.05f ) ){
					m_ptrAlertCircle.SetActive(true);
				} else {
					if( m_fBlinkTimer > 0.2f ) {
						m_fBlinkTimer = 0;	
					}
					m_ptrAlertCircle.SetActive(false);
				}
			}

			break;
			
		case EPowerupState.Collected:
			
			if( m_iEffectTime > 0 ) {
				m_iEffectTime--;
				if( m_ptrPickEffect != null ) {
					// Spins the detached effect 0.6 degrees per call about its own position.
					m_ptrPickEffect.transform.RotateAround(m_ptrPickEffect.transform.position, Vector3.forward, 0.6f);	
				}
			} else {
				SetState(EPowerupState.LifeOver);
			}
			
			break;
		case EPowerupState.OutOfScreen:
			break;
		}
	}

	/// <summary>
	/// The pick-up effect is destroyed separately because PlayPickUpEffect detached it from the
	/// root; unregistering stops further event callbacks.
	/// </summary>
	public void Destroy () {
		MonoBehaviour.Destroy(m_ptrGameObject);
		if( m_ptrPickEffect != null ) {
			MonoBehaviour.Destroy(m_ptrPickEffect);	
		}
		UnRegisterEvents();	
	}

	/// <summary>
	/// StateChange runs only on a real change, so repeating the current state does nothing;
	/// StateChange may itself call SetState, as Spwan does.
	/// </summary>
	public void SetState ( EPowerupState state ) {
		EPowerupState oldState = m_eState;
		m_eState = state;
		if( oldState != m_eState ) {
			StateChange();	
		}
	}

	private void StateChange () {
		switch ( m_eState ) {
		case EPowerupState.Spwan:
			SetState( EPowerupState.Roaming );
			break;
			
		case EPowerupState.Roaming:
			break;
			
		case EPowerupState.Collected:
			// Hides the root and its children; the pick-up effect survives because it was detached
			// just before.
			m_ptrGameObject.SetActive(false);
			break;
		
		case EPowerupState.LifeOver:
			m_iHealth = 0;
			break;
		case EPowerupState.OutOfScreen:
			m_iHealth = 0;
			break;
		}
	}
	
	/// <summary>
	/// Chooses texture, label and sprite size from category and item id; an id with no case leaves
	/// the icon untouched and the description null.
	/// </summary>
	private void SetCategory( EPowerCategory category ) {
		m_eCategory = category;
		switch (m_eCategory) {
		case EPowerCategory.Swords:
			switch (m_iItemId) {
			case 0:
				m_ptrIconSprite.image = Resources.Load<Texture2D>("Textures/PowerUps/Icons/sword_0");
				m_strDescription = "GOLDEN SWORD";
				m_ptrIconSprite.size = new Vector2(48,16);
				break;
			case 1:
				m_ptrIconSprite.image = Resources.Load<Texture2D>("Textures/PowerUps/Icons/sword_1");
				m_strDescription = "ROOT SWORD";
				m_ptrIconSprite.size = new Vector2(55,20);
				break;
			case 2:
				m_ptrIconSprite.image = Resources.Load<Texture2D>("Textures/PowerUps/Icons/sword_2");
				m_strDescription = "CRYSTAL SWORD";
				m_ptrIconSprite.size = new Vector2(48,18);
				break;
			case 3:
				m_ptrIconSprite.image = Resources.Load<Texture2D>("Textures/PowerUps/Icons/sword_3");
				m_strDescription = "DEMON SWORD";
				m_ptrIconSprite.size = new Vector2(55,22);
				break;
			}
			// Every sword icon, including one with an unmatched id, is tilted 45 degrees.
			m_ptrIconSprite.rotation = 45;
			break;
		case EPowerCategory.Potions:
			switch (m_iItemId) {
			case 0:
				m_ptrIconSprite.image = Resources.Load<Texture2D>("Textures/PowerUps/Icons/potion_0");
				m_strDescription = "ENERGY+";
				m_ptrIconSprite.size = new Vector2(26,47);
				break;
			case 1:
				m_ptrIconSprite.image = Resources.Load<Texture2D>("Textures/PowerUps/Icons/potion_1");
				m_strDescription = "FLIGHT";
				m_ptrIconSprite.size = new Vector2(28,36);
				break;
			case 2:
				m_ptrIconSprite.image = Resources.Load<Texture2D>("Textures/PowerUps/Icons/potion_2");
				m_strDescription = "FREEZE";
				m_ptrIconSprite.size = new Vector2(35,48);
				break;
			case 3:
				m_ptrIconSprite.image = Resources.Load<Texture2D>("Textures/PowerUps/Icons/potion_3");
				m_strDescription = "SHIELD";
				m_ptrIconSprite.size = new Vector2(29,48);
				break;
			case 4:
				m_ptrIconSprite.image = Resources.Load<Texture2D>("Textures/PowerUps/Icons/potion_4");
				m_strDescription = "GROWTH";
				m_ptrIconSprite.size = new Vector2(17,48);
				break;
			}
			break;
		case EPowerCategory.Specials:
			switch (m_iItemId) {
			case 0:
				m_ptrIconSprite.image = Resources.Load<Texture2D>("Textures/PowerUps/Icons/special_0");
				m_strDescription = "KNIFE STORM";
				m_ptrIconSprite.size = new Vector2(39,37);
				break;
			case 1:
				m_ptrIconSprite.image = Resources.Load<Texture2D>("Textures/PowerUps/Icons/special_1");
				m_strDescription = "FIREBALLS";
				m_ptrIconSprite.size = new Vector2(54,31);
				break;
			case 2:
				m_ptrIconSprite.image = Resources.Load<Texture2D>("Textures/PowerUps/Icons/special_2");
				m_strDescription = "NEPTR";
				m_ptrIconSprite.size = new Vector2(44,43);
				break;
			case 3:
					// Fionna gets one variant; any other player type gets the b texture.
					if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna) {
						m_ptrIconSprite.image = Resources.Load<Texture2D>("Textures/PowerUps/Icons/special_3");
						m_strDescription = "MARSHALL LEE";
						m_ptrIconSprite.size = new Vector2(57,45);
					} else {
						m_ptrIconSprite.image = Resources.Load<Texture2D>("Textures/PowerUps/Icons/special_3b");
						m_strDescription = "MARCELINE";
						m_ptrIconSprite.size = new Vector2(49,52);
					}
				break;
			case 4:
					if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna) {
						m_ptrIconSprite.image = Resources.Load<Texture2D>("Textures/PowerUps/Icons/special_4");
						m_strDescription = "LORD MONOCHROMICORN";
						m_ptrIconSprite.size = new Vector2(35,47);
					} else {
						m_ptrIconSprite.image = Resources.Load<Texture2D>("Textures/PowerUps/Icons/special_4b");
						m_strDescription = "LADY RAINICORN";
						m_ptrIconSprite.size = new Vector2(32,47);
					}
				break;
			}
			break;
		}
	}

	public EPowerupState getPowerupState() {
		return m_eState;
	}

	public EPowerupType getPowerupType() {
		return m_eType;
	}
	
	protected void YIdlePosition() {
		if(m_ptrGameObject!=null){
			Vector3 currentPosition = m_ptrGameObject.transform.position;
					// Works like a spring: the step is added first, then bent toward the anchor by
					// idleYspeed and clamped to plus or minus idleYrange. For example, a step of
					// 1.8 above the anchor becomes 1.75, then 1.70, until it turns downward.
					currentPosition.y+= idleYvalue;
			if(currentPosition.y>idleYstart)
				idleYvalue = Max(idleYvalue-idleYspeed,-idleYrange);
			else
				idleYvalue = Min(idleYvalue+idleYspeed,idleYrange);

			m_ptrGameObject.transform.position = currentPosition;
		}
	}
	
	protected void XIdlePosition() {
		if(m_ptrGameObject!=null){
			Vector3 currentPosition = m_ptrGameObject.transform.position;
					// Same spring as YIdlePosition on the X axis, pulling toward idleXstart, which
					// Update moves left.
					currentPosition.x += idleXvalue;
			if(currentPosition.x>idleXstart)
				idleXvalue = Max(idleXvalue-idleXspeed,-idleXrange);
			else
				idleXvalue = Min(idleXvalue+idleXspeed,idleXrange);

			m_ptrGameObject.transform.position = currentPosition;
		}
	}

	protected float Max(float a, float b){
		return (a > b)?a:b;
	}

	protected float Min(float a, float b){
		return (a < b)?a:b;
	}

	/// <summary>
	/// Captures the current position as the anchor; call it after moving the object, or the wobble
	/// pulls it back.
	/// </summary>
	public void UpdateIdleStartPosition(){
		if(m_ptrGameObject!=null){
			Vector3 currentPosition = m_ptrGameObject.transform.position;
			idleXstart = currentPosition.x;
			idleYstart = currentPosition.y;
		}
	}
	
	private void OnCollission ( OTObject owner ) {

		OTObject other = owner.collisionObject;
		
		// Collects on contact with the player only while attacking, or on contact with anything on
		// the five named layers whatever the attack state.
		if( ( m_bPlayerAttacked && other.layer == LayerMask.NameToLayer("Player") )
			|| ( other.layer == LayerMask.NameToLayer("Golden")  
			    || other.layer == LayerMask.NameToLayer("Root") 
			    || other.layer == LayerMask.NameToLayer("Crystal") 
			    || other.layer == LayerMask.NameToLayer("Demon")  
			    || other.layer == LayerMask.NameToLayer("LordPower")  ) ) {
			
			Global.IsPowerCollected = true;
			
			PopUpDescriptionText(owner.transform.position);
			PlayPickUpEffect();
			
			// Listeners receive the category as an int plus the item id and power level under
			// these keys.
			Hashtable table = new Hashtable();
			table.Add( "category", (int)m_eCategory );
			table.Add( "itemId", m_iItemId );
			table.Add( "level", m_iPowerLevel );
			
			EventHandler.SharedInstance().TriggerEvent( EventId.EVENT_POWER_COLLECTED, table );
			
			SetState( EPowerupState.Collected );
		}
	}
	
	private void PopUpDescriptionText(Vector3 pos){
		// No reference to the popup is kept, so this class never moves or destroys it.
		GameObject currentPopUpText = MonoBehaviour.Instantiate(Resources.Load("Prefabs/PowerUps/PowerDetails")) as GameObject;
		
		if(currentPopUpText != null){
			UILabel titleLablel = currentPopUpText.GetComponentInChildren<UILabel>();
			titleLablel.text = m_strDescription;
			
			Vector3 newPosition = pos;
			newPosition.z = -8;
			currentPopUpText.transform.position = newPosition;
		}
	}
	
	private void PlayPickUpEffect() {
		// Detaching first keeps the effect visible when the Collected state hides the root; it is
		// then moved 150 world units left.
		m_ptrPickEffect.transform.parent = null;
		m_ptrPickEffect.transform.rotation = m_ptrGameObject.transform.rotation;
		m_ptrPickEffect.transform.position = new Vector3(  m_ptrPickEffect.transform.position.x-150, 
		                                                 m_ptrPickEffect.transform.position.y, 
		                                                 m_ptrPickEffect.transform.position.z );
		m_ptrPickEffect.SetActive(true);
	}
	
	public void RegisterEvents () {
		EventHandler.SharedInstance().AddListener( EventId.EVENT_PLAYER_ATTACK, this );
		EventHandler.SharedInstance().AddListener( EventId.EVENT_PLAYER_IDLE, this );
	}
	
	public void UnRegisterEvents () {		
		EventHandler.SharedInstance().RemoveListener( EventId.EVENT_PLAYER_ATTACK, this );
		EventHandler.SharedInstance().RemoveListener( EventId.EVENT_PLAYER_IDLE, this );
	}
	
	public void EventHandlerCallBack ( EventId type, object data ) {
		switch (type) {

		case EventId.EVENT_PLAYER_ATTACK:
			m_bPlayerAttacked = true;
			break;

		case EventId.EVENT_PLAYER_IDLE:
			m_bPlayerAttacked = false;
			break;

		}
	}

}
