/*
 * Drives a two-character main menu scene built from NGUI panels. A background strip either follows
 * a drag or auto-scrolls between two fixed x positions, one per character, and beside it sit the
 * menu, story, settings and shop panels. Start computes both positions, restores the selected
 * character, and then either snaps to that character or opens the shop directly. Update then runs
 * the drag, auto-scroll, back-key navigation, gem count-up and connectivity check every frame,
 * with touch events from the shared EventHandler feeding the touch state that ButtonDrag turns
 * into scroll requests for ScrollBg. Shop handlers spend per-character gem totals kept in
 * PlayerPrefs, step each item's price through three tiers and raise its power level through
 * Helper, while music loops are swapped by tag and the mute setting is persisted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIControllerMenu : MonoBehaviour,EventListener{
	/// <summary>
	/// Auto-scroll speed in local units per second: ScrollBg divides it by the remaining distance
	/// to form its Lerp factor, so each frame moves the background about SCROLL_SPEED * deltaTime
	/// units.
	/// </summary>
	private const float SCROLL_SPEED = 3000;

	#region Scorll V
	/// <summary>
	/// Background strip holding both character backgrounds; its local x is what dragging and
	/// auto-scrolling change, and it rests at BG_SCROLL_RIGHTPOSITION for Fionna or
	/// BG_SCROLL_LEFTPOSITION for Finn.
	/// </summary>
	public UIPanel m_panelBG;
	
	/// <summary>
	/// Auto-scroll requests consumed by ScrollBg: left scrolls toward the Finn rest position, right
	/// toward the Fionna one, and left wins if both are set; both are cleared on arrival.
	/// </summary>
	bool m_bmoveLeft = false;
	bool m_bmoveRight = false;
	bool m_bstartMove = false;
	bool m_bstartMoveLeft = false;
	bool m_bisScreenMoving = false;

	#endregion

	#region PH Content Handler
	PlayHaven.PlayHavenContentRequester m_ptrIContentRequester = null;
	#endregion

	Vector3  m_vector3BGpanelPos;

	/// <summary>
	/// When true as Start runs, SelectScreen opens the shop instead of the main menu and then
	/// clears it; being static, its value persists across scene loads.
	/// </summary>
	public static bool g_bOpenShop = false;
	
	public UIPanel m_UIpanelCredits;		
	public UIPanel m_UIpanelInstructions;		
	public UIPanel m_UIpanelMenu;

	public UIPanel m_UIpanelSettings;

	public UIPanel m_UIpanelShopping;
	public UIPanel m_UIpanelShoppingforFinn;

	public UIPanel m_UIpanelStory;
	public UIPanel m_UIpanelMainMenu;

	/// <summary>
	/// Selection flags read by the story, text, shop, sound and count-up code; SelectScreen and
	/// ScrollBg always set one of them true and the other false together.
	/// </summary>
	public bool m_bFinnSelect = false;
	public bool m_bFionnaSelect = false;

	bool m_bFinnScreen = false;
	bool m_bFionnaScreen = false;


	public GameObject m_UIpanelStoryBG;
	public GameObject m_UIpanelStoryImage;
	public GameObject m_UIpanelMenuCharactertext;
	public GameObject m_UIpanelStorytext;

	public UISprite m_shoppingFinnBG;
	public UISprite m_shoppingFionnaBG;

	public UISprite m_mainMenuFinnBG;
	public UISprite m_mainMenuFionnaBG;

	/// <summary>
	/// Character buttons; ShowButton keeps active only the button for the character not currently
	/// on screen.
	/// </summary>
	public UIButton m_btnFinn;
	public UIButton m_btnFionna;

	public UIButton m_btnSoundOff;
	public UIButton m_btnSoundOn;

	/// <summary>
	/// Fionna shop buy buttons, both hidden once an item's price reaches MAX.
	/// </summary>
	public GameObject m_btnBuyInactive;
	public GameObject m_btnBuyActive;

	/// <summary>
	/// Finn shop buy buttons, both hidden once an item's price reaches MAX.
	/// </summary>
	public GameObject m_btnBuyInactiveFinn;
	public GameObject m_btnBuyActiveFinn;

	#region String for More and RateGame
        public string urlMoreCNGoogle;
        public string urlMoreCNAmazon;

        public string urlRateGameGoogle;
        public string urlRateGameAmazon;

        public string urlPrivacy;
        public string urlTerms;

	#endregion

	/// <summary>
	/// Character the background belongs to or is scrolling toward; ButtonDrag flips it when a drag
	/// passes the commit line, and ScrollBg compares it to m_ePrevPlayerType on arrival.
	/// </summary>
	public EPlayerType m_ePlayerType;

	/// <summary>
	/// Fionna shop tab buttons; the active tab's collider is turned off so it cannot be pressed
	/// again.
	/// </summary>
	public UIButton m_btnSpecials;
	public UIButton m_btnSwords;
	public UIButton m_btnPotions;


	/// <summary>
	/// Finn shop tab buttons, handled the same way as the Fionna tabs.
	/// </summary>
	public UIButton m_btnSpecialsFinn;
	public UIButton m_btnSwordsFinn;
	public UIButton m_btnPotionsFinn;

	public UIPanel m_UIpanelResetPopup;
	public UIPanel m_UIpanelResetYesPopup;
	public UIPanel m_UIpanelNoConnection;

	private Vector3 m_btnFinnPos;
	private Vector3 m_btnFionnaPos;

	/// <summary>
	/// Tab roots for the two shops; each holds a draggable, clipped grid of items that the tab
	/// handlers reset when shown.
	/// </summary>
	public GameObject m_UIShoppingforSwords;
	public GameObject m_UIShoppingforPotions;
	public GameObject m_UIShoppingforSpecialPowersFionna;
	public GameObject m_UIShoppingforSwordsFinn;
	public GameObject m_UIShoppingforPotionsFinn;
	public GameObject m_UIShoppingforSpecialPowersFinn;


	/// <summary>
	/// The two rest positions of m_panelBG, computed once in Start: right is the scene's starting x
	/// and left is derived from it and the Fionna background width.
	/// </summary>
	private float BG_SCROLL_RIGHTPOSITION;
	private float BG_SCROLL_LEFTPOSITION;
	
	/// <summary>
	/// Last count sound started by GemCounting, kept so DisableCount can stop it.
	/// </summary>
	private AudioSource m_GemCountSound;

	/// <summary>
	/// Refreshed every frame by NetStatus from Update; OnClickRateGame and OnClickMoreCN check it
	/// before opening a URL.
	/// </summary>
	bool m_bInternetStatus = false;

	/// <summary>
	/// One-shot requests for ShowButton saying which character is now on screen; ShowButton clears
	/// the one it acts on.
	/// </summary>
	bool m_bEnableFinnButton;
	bool m_bEnableFionnaButton;

	Ray m_rayBtnFinn;
	RaycastHit m_raycastBtnFinn;
	
	/// <summary>
	/// Camera used to turn the pointer position into a ray when a touch starts.
	/// </summary>
	public Camera m_mainCamera;

	bool m_isPlayingfirsttym;

	/// <summary>
	/// Last object carrying CenterAnimation found by the raycast in Update; static, so it can be
	/// read without an instance of this menu.
	/// </summary>
	public static GameObject g_passingShopObj;

	/// <summary>
	/// True from a touch start that hit a character button until that touch ends; only then do
	/// touch moves update xmag and ButtonDrag move the background.
	/// </summary>
	private bool m_bTouchedCharButton = false;
	Vector2 m_v2TouchMovePos;
	
	/// <summary>
	/// Blocks a second touch start while a touch is active, and tells ButtonDrag whether the finger
	/// is still down.
	/// </summary>
	private bool m_bIsTouched = false;
	private bool m_bEnableScreenScrolling = false;
	
	/// <summary>
	/// Touch point at touch start, widened to a Vector3 with z 0; drag direction and distance are
	/// measured from its x.
	/// </summary>
	private Vector3 m_v3StartingTouchPosition;
	
	/// <summary>
	/// Background position at touch start; dragged positions are this x plus or minus xmag, so the
	/// panel tracks the finger without accumulating drift.
	/// </summary>
	private Vector3 m_v3BgPos;
	
	/// <summary>
	/// Set when a drag commits to the other character and cleared by ScrollBg on arrival; while
	/// true, ButtonDrag ignores the finger so the auto-scroll is not overridden.
	/// </summary>
	private bool m_bEnableScrolling = false;	
	/// <summary>
	/// Character at the last ShowButton call; ScrollBg swaps the buttons only when m_ePlayerType
	/// differs from it on arrival, so a drag that springs back leaves the buttons alone.
	/// </summary>
	private EPlayerType m_ePrevPlayerType;

	/// <summary>
	/// Active shop tab root; the sword tab handlers return early when their tab is already current.
	/// </summary>
	private GameObject currentButton;

	/// <summary>
	/// Both rest positions must exist before SelectScreen snaps the background to one of them.
	/// Example with a starting x of 300 and a Fionna background width of 1000: right is 300 and
	/// left is 300 / 3 - 1000 + 13 = -887.
	/// </summary>
	private void Start () {
		BG_SCROLL_RIGHTPOSITION = m_panelBG.transform.localPosition.x;
		BG_SCROLL_LEFTPOSITION = BG_SCROLL_RIGHTPOSITION / 3 - m_mainMenuFionnaBG.width+13;

		// Places the Finn background beside the Fionna one, width + 13 units to its right.
		Vector3 pos = m_mainMenuFionnaBG.transform.localPosition;
		pos.x += (m_mainMenuFionnaBG.width +13);
		m_mainMenuFinnBG.transform.localPosition = pos;
		SelectScreen ();
		RegisterEvents ();
		PlayMainMenuSound ();

		// Requests content for the "advertisements" placement through the PlayHaven requester
		// component on this same GameObject.
		m_ptrIContentRequester = gameObject.GetComponent<PlayHaven.PlayHavenContentRequester>();
		m_ptrIContentRequester.placement = "advertisements";
		m_ptrIContentRequester.Request ();
	}

	private void Init()
	{
		m_ePlayerType = Main.m_eCurrentSelectedPlayerType;
	}
	
	/// <summary>
	/// Mirrors Main.m_eCurrentSelectedPlayerType into PlayerPrefs and the local fields, then either
	/// snaps the background to that character or, with g_bOpenShop set, goes straight to the shop
	/// and hides the main menu. Any type other than Fionna takes the Finn branch.
	/// </summary>
	private void SelectScreen()
	{
		if (Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna) {
			PlayerPrefs.SetString("SelectedGame", "Fionna");
			m_ePlayerType = Main.m_eCurrentSelectedPlayerType;
			m_ePrevPlayerType = m_ePlayerType;
			m_bFionnaSelect = true;
			m_bFinnSelect = false;
		} else {
			Debug.Log (Main.m_eCurrentSelectedPlayerType);
			m_ePlayerType = Main.m_eCurrentSelectedPlayerType;
			m_ePrevPlayerType = m_ePlayerType;

			PlayerPrefs.SetString("SelectedGame", "Finn");
			m_bFionnaSelect = false;
			m_bFinnSelect = true;
		}
		// g_bOpenShop is cleared only after OnClickStoryShop returns, because that method reads it
		// to skip its fade when the shop is the first screen shown.
		if(!g_bOpenShop)
		SelectGameScreen ();
		else {
			OnClickStoryShop (); 
			g_bOpenShop = false;
			m_UIpanelMainMenu.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Snaps the background to the rest position of the character stored under "SelectedGame" and
	/// requests the matching button swap. A missing key defaults to Fionna and is written; any
	/// other stored value leaves the background and buttons untouched.
	/// </summary>
	private void SelectGameScreen()
	{
		Vector3 pos = m_panelBG.gameObject.transform.localPosition;
		if (PlayerPrefs.HasKey ("SelectedGame")) {
			if (PlayerPrefs.GetString ("SelectedGame") == "Fionna") {
				m_panelBG.gameObject.transform.localPosition = new Vector3 (BG_SCROLL_RIGHTPOSITION, pos.y, 0);
				m_bEnableFionnaButton = true;
				ShowButton();
			}
			else if (PlayerPrefs.GetString ("SelectedGame") == "Finn") {
				m_panelBG.gameObject.transform.localPosition = new Vector3(BG_SCROLL_LEFTPOSITION, pos.y, 0);
				m_bEnableFinnButton = true;
				ShowButton();
			}
		} else {
			PlayerPrefs.SetString ("SelectedGame", "Fionna");
			m_panelBG.gameObject.transform.localPosition = new Vector3(BG_SCROLL_RIGHTPOSITION, pos.y, 0);
			m_bEnableFionnaButton = true;
			ShowButton();
		}
	}

	/// <summary>
	/// Shows the button for the other character with its entry animation and hides the one for the
	/// current character, so with Finn on screen the Fionna button appears. Both buttons'
	/// grandparent anchors are re-enabled because the click handlers turn them off. It also records
	/// the current type as the previous one, which ScrollBg compares against.
	/// </summary>
	void ShowButton()
	{
		m_ePrevPlayerType = m_ePlayerType;
		if (m_bEnableFinnButton) {
			m_btnFionna.transform.parent.parent.GetComponent<UIAnchor>().enabled  = true;
			m_btnFinn.transform.parent.parent.GetComponent<UIAnchor>().enabled  = true;
			m_btnFionna.gameObject.SetActive (true);
			m_btnFionna.animation.Play("FionnaButton");
			m_btnFinn.gameObject.SetActive (false);
			m_bEnableFinnButton = false;
		} else if (m_bEnableFionnaButton) {
			m_btnFionna.transform.parent.parent.GetComponent<UIAnchor>().enabled = true;
			m_btnFinn.transform.parent.parent.GetComponent<UIAnchor>().enabled = true;
			m_btnFinn.gameObject.SetActive (true);
			m_btnFinn.animation.Play("FinnButton");
			m_btnFionna.gameObject.SetActive (false);
			m_bEnableFionnaButton = false;
		}
	}

	/// <summary>
	/// Turns off the anchor two levels above the Fionna button; ShowButton turns it back on.
	/// </summary>
	public void DisableFionnaAnchor()
	{
		m_btnFionna.transform.parent.parent.GetComponent<UIAnchor>().enabled  = false;
	}

	public void DisableFinnAnchor()
	{
		m_btnFinn.transform.parent.parent.GetComponent<UIAnchor>().enabled  = false;
	}

	/// <summary>
	/// Subscribes to the three touch events; OnDestroy removes them again through UnRegisterEvents.
	/// </summary>
	public void RegisterEvents()
	{
		EventHandler.SharedInstance().AddListener(EventId.EVENT_TOUCH_START,this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_TOUCH_MOVING,this);
		EventHandler.SharedInstance().AddListener(EventId.EVENT_TOUCH_END,this);
	}
	
	public void UnRegisterEvents()
	{
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_TOUCH_START,this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_TOUCH_MOVING,this);
		EventHandler.SharedInstance().RemoveListener(EventId.EVENT_TOUCH_END,this);
	}

	/// <summary>
	/// Tracks one touch at a time. Start records the background and touch positions and checks for
	/// a character button hit; moving updates the drag distance only for such a touch; end clears
	/// the touch flags, which lets ButtonDrag send the background back to rest while any committed
	/// auto-scroll keeps running.
	/// </summary>
	public void EventHandlerCallBack (EventId type, System.Object data)
	{
		switch(type)
		{
		case EventId.EVENT_TOUCH_START:
		{
			// Start data carries its point under "touchPoint" while moving data uses "touchPos";
			// the payload must be a Hashtable holding a Vector2 under that key, or the cast
			// throws.
			Hashtable touchData = data as Hashtable;
			Vector2 touchPointTouchStart = (Vector2)touchData["touchPoint"];
			if(!m_bIsTouched)
			{
				// Drag distances from the previous touch are cleared so the first drag frame
				// starts from the recorded background position.
				xmag = 0.0f;
				ymag = 0.0f;					
				
				m_v3BgPos = m_panelBG.transform.localPosition;
				m_bEnableScreenScrolling = true;
				CheckButtonWithRaycast();
				m_bIsTouched = true;
				
				m_v3StartingTouchPosition = touchPointTouchStart;							
			}

		}
			break;
		case EventId.EVENT_TOUCH_MOVING:
		{
			Hashtable touchData = data as Hashtable;
			Vector2 touchPointTouchMoving = (Vector2) touchData["touchPos"];
			if(m_bTouchedCharButton)
			{
				m_v2TouchMovePos = touchPointTouchMoving;
				// xmag is the unsigned horizontal distance from the start point, e.g. start x 800
				// and current x 650 give 150; ButtonDrag applies it only in the allowed direction.
				xmag = Mathf.Abs(touchPointTouchMoving.x - m_v3StartingTouchPosition.x);
				ymag = Mathf.Abs( touchPointTouchMoving.y - m_v3StartingTouchPosition.y);
			}
			
		}
			
			break;
		case EventId.EVENT_TOUCH_END:
		{
			Hashtable touchData = data as Hashtable;	
			if(m_bIsTouched )
			{
				m_bTouchedCharButton = false;	
				m_bEnableScreenScrolling = true;
				m_bIsTouched = false;
			}
		}
			break;
			
		}
	}

	/// <summary>
	/// Casts from the camera through Input.mousePosition rather than the event's own point, and
	/// marks a character button hit when the first collider struck is tagged "btnFinn" or
	/// "btnFionna".
	/// </summary>
	private void CheckButtonWithRaycast()
	{
		RaycastHit hitInfo;
		Ray ray = m_mainCamera.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray,out hitInfo))
		{
			if(hitInfo.transform.tag == "btnFinn" || hitInfo.transform.tag == "btnFionna")
			{
				m_bTouchedCharButton = true;
			}
		}
	}

	/// <summary>
	/// These click handlers only detach the button from its anchor; the buttons are swapped by
	/// ShowButton after a scroll.
	/// </summary>
	public void OnClickButtonFinn ()
	{
		DisableFinnAnchor ();

	}
	public void OnClickButtonFionna ()
	{
		DisableFionnaAnchor ();
	}
	/// <summary>
	/// Runs every frame before ScrollBg. With no finger down it requests a return to the rest
	/// position of m_ePlayerType if the background is away from it. With a finger down on a
	/// character button it drags the background by xmag from its start position, and once the
	/// pointer passes the commit line it flips m_ePlayerType and starts the auto-scroll to the
	/// other side.
	/// </summary>
	private void ButtonDrag ()
	{
		if(!m_bIsTouched)
		{
			// Exact float comparison works here because ScrollBg and the snap code assign the rest
			// value itself once a move ends.
			if(m_ePlayerType == EPlayerType.Fionna && m_panelBG.transform.localPosition.x != BG_SCROLL_RIGHTPOSITION)
			{
				if(!m_bmoveRight)
					m_bmoveRight = true;
				return;
			}
			else if(m_ePlayerType == EPlayerType.Finn && m_panelBG.transform.localPosition.x != BG_SCROLL_LEFTPOSITION)
			{
				if(!m_bmoveLeft)
					m_bmoveLeft = true;
				return;
			}
				return;
		}

		// An auto-scroll already underway keeps control until ScrollBg clears this flag on
		// arrival.
		if(m_bEnableScrolling)
			return;

			if(m_ePlayerType == EPlayerType.Fionna)
			{
			if(m_bTouchedCharButton)
			{
				// From the Fionna side only leftward drags count; with the pointer right of the
				// start point the background stays where it is this frame.
				if(m_v3StartingTouchPosition.x < Input.mousePosition.x)
					return;

				m_panelBG.gameObject.transform.localPosition = new Vector3(m_v3BgPos.x-xmag,m_panelBG.transform.localPosition.y,0f);
				// Commit line for leftward drags is at (1 - 30/100) of the screen width: on a
				// 1000-pixel screen the switch to Finn happens once the pointer x drops below 700.
				if(Input.mousePosition.x < Screen.width * (1f - m_fScreenPercentageForDrag /100))
				{
					m_bEnableScrolling = true;
					m_bmoveLeft = true;
					m_ePlayerType = EPlayerType.Finn;
				}
			}

			}
			else if(m_ePlayerType == EPlayerType.Finn)
			{
			if(m_bTouchedCharButton)
			{ 
				// From the Finn side only rightward drags count.
				if(m_v3StartingTouchPosition.x > Input.mousePosition.x)
					return;
				m_panelBG.gameObject.transform.localPosition = new Vector3(m_v3BgPos.x+xmag,m_panelBG.transform.localPosition.y,0f);
				// Commit line for rightward drags is 30% of the screen width, 300 on a 1000-pixel
				// screen; passing it switches to Fionna.
				if(Input.mousePosition.x >Screen.width * (m_fScreenPercentageForDrag/100))			
				{
					m_bEnableScrolling = true;
					m_bmoveRight = true;
					m_ePlayerType = EPlayerType.Fionna;
				}
			}
			}
	}
	/// <summary>
	/// Percentage of screen width used by both commit lines in ButtonDrag.
	/// </summary>
	private float m_fScreenPercentageForDrag = 30f;

	Vector3 lastMouseCoordinate = Vector3.zero;
	
	private Vector3 mouseDelta;
	/// <summary>
	/// Horizontal drag distance of the current touch, reset at touch start and updated on moves
	/// that began over a character button.
	/// </summary>
	private float xmag = 0f;
	private float ymag = 0f;
	
	/// <summary>
	/// Moves the background toward the requested rest position at a steady SCROLL_SPEED units per
	/// second, since the Lerp factor SCROLL_SPEED / distance * deltaTime times the distance equals
	/// SCROLL_SPEED * deltaTime. Example: 600 units away at deltaTime 0.016 gives t = 0.08 and a
	/// 48-unit step; once the gap is 48 or less, t reaches 1 and Lerp lands exactly on the target.
	/// </summary>
	private void ScrollBg ()
	{
		if (m_bmoveLeft) {
			float distance = Mathf.Abs(m_panelBG.gameObject.transform.localPosition.x - BG_SCROLL_LEFTPOSITION) ;
			float newPos =  Mathf.Lerp (m_panelBG.gameObject.transform.localPosition.x, BG_SCROLL_LEFTPOSITION, SCROLL_SPEED / distance * Time.deltaTime);
			// Selection flags change while the scroll runs rather than at its end, so handlers
			// used mid-scroll already see the new character.
			m_bFinnSelect = true;
			m_bFionnaSelect = false;
			m_panelBG.transform.localPosition = new Vector3 (newPos , m_panelBG.gameObject.transform.localPosition.y,0);
			// distance is measured before this frame's step, so the snap and flag reset run on the
			// frame after Lerp lands, or as soon as the gap is under 2 units.
			if(distance<2f)
			{
				m_bEnableScrolling = false;
				m_bmoveLeft = false;
				m_bmoveRight = false;
				m_panelBG.transform.localPosition = new Vector3 (BG_SCROLL_LEFTPOSITION, m_panelBG.gameObject.transform.localPosition.y,0);
				 // Swap the buttons only when the scroll ended on a different character than
				 // ShowButton last saw.
				 if(m_ePlayerType != m_ePrevPlayerType)
				{
					m_btnFionna.gameObject.SetActive (true);
					m_bEnableFinnButton = true;
					ShowButton();
				}
			}
		}
		else if (m_bmoveRight) {
			float distance = Mathf.Abs(m_panelBG.gameObject.transform.localPosition.x - BG_SCROLL_RIGHTPOSITION) ;
			float newPos =  Mathf.Lerp (m_panelBG.gameObject.transform.localPosition.x, BG_SCROLL_RIGHTPOSITION, SCROLL_SPEED / distance * Time.deltaTime);
			
			m_panelBG.transform.localPosition = new Vector3 (newPos , m_panelBG.gameObject.transform.localPosition.y,0);		
			m_bFinnSelect = false;
			m_bFionnaSelect = true;
			if(distance<2f)
			{		
				m_bEnableScrolling = false;
				m_bmoveRight = false;
				m_bmoveLeft = false;
				m_panelBG.transform.localPosition = new Vector3 (BG_SCROLL_RIGHTPOSITION, m_panelBG.gameObject.transform.localPosition.y,0);
				if(m_ePlayerType != m_ePrevPlayerType)
				{
					m_btnFinn.gameObject.SetActive (true);
					m_bEnableFionnaButton = true;
					ShowButton();
				}

			}
		}

	}


	/// <summary>
	/// Treats the Escape key as a back action on the first active panel in this order: the main
	/// menu quits the application; the menu, story and both shop panels return to the main menu;
	/// instructions, settings and credits return to the menu panel. One panel changes per press.
	/// </summary>
	void PanelChange(){
		if(Input.GetKeyDown(KeyCode.Escape))	{
			if(m_UIpanelMainMenu.gameObject.activeSelf){			
				Application.Quit();				
			}
			else 
				if(m_UIpanelMenu.gameObject.activeSelf)
				{
					m_UIpanelMainMenu.gameObject.SetActive(true);
					m_UIpanelMenu.gameObject.SetActive(false);
				}
			else
				if(m_UIpanelStory.gameObject.activeSelf)
				{
				m_UIpanelMainMenu.gameObject.SetActive(true);
				m_UIpanelStory.gameObject.SetActive(false);
			}
			else 
				if(m_UIpanelShopping.gameObject.activeSelf)
			{
				m_UIpanelMainMenu.gameObject.SetActive(true);
				m_UIpanelShopping.gameObject.SetActive(false);
			}
			else 
				if(m_UIpanelShoppingforFinn.gameObject.activeSelf)
			{
				m_UIpanelShoppingforFinn.gameObject.SetActive(false);
				m_UIpanelMainMenu.gameObject.SetActive(true);
			}
			else 
				if(m_UIpanelInstructions.gameObject.activeSelf)
			{
				m_UIpanelInstructions.gameObject.SetActive(false);
				m_UIpanelMenu.gameObject.SetActive(true);
			}
			else 
				if(m_UIpanelSettings.gameObject.activeSelf)
			{
				m_UIpanelSettings.gameObject.SetActive(false);
				m_UIpanelMenu.gameObject.SetActive(true);
			}
			else 
				if(m_UIpanelCredits.gameObject.activeSelf)
			{
				m_UIpanelCredits.gameObject.SetActive(false);
				m_UIpanelMenu.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Drag handling runs before ScrollBg so a drag that commits starts scrolling in the same
	/// frame.
	/// </summary>
	private void Update ()
	{
		ButtonDrag();
		ScrollBg ();
		PanelChange ();
		GemCounting ();
		NetStatus();
		RaycastHit hit1;
		// Casts 100 units along +z from (0, 0, -50) and, when the first collider hit has a
		// CenterAnimation, keeps its object in g_passingShopObj; otherwise the previous value
		// stays.
		bool flag = Physics.Raycast(new Vector3(0, 0, -50), Vector3.forward, out hit1, 100f);
		if(flag){
				CenterAnimation cen = hit1.transform.GetComponent<CenterAnimation>();
				if(cen != null){
						g_passingShopObj = hit1.transform.gameObject;
				}
		}
	}

	/// <summary>
	/// Shows the child label matching the selected character, "tex_Finn" or "tex_Fionna", and hides
	/// the other; with neither flag set nothing changes.
	/// </summary>
	void ShowCharacterText(GameObject textPanel){
		if(m_bFinnSelect){
			GameObject objFinn = textPanel.transform.FindChild("tex_Finn").gameObject;
			if(objFinn != null){
				objFinn.SetActive(true);
			}
			GameObject objFionna = textPanel.transform.FindChild("tex_Fionna").gameObject;
			if(objFionna != null){
				objFionna.SetActive(false);
			}

		} else if(m_bFionnaSelect){
			GameObject objFinn = textPanel.transform.FindChild("tex_Finn").gameObject;
			if(objFinn != null){
				objFinn.SetActive(false);
			}
			GameObject objFionna = textPanel.transform.FindChild("tex_Fionna").gameObject;
			if(objFionna != null){
				objFionna.SetActive(true);
			}
		}
	}

	#region Button Click Events
	/// <summary>
	/// Panel switches in this region also start a white CameraFade, one second long unless stated
	/// otherwise.
	/// </summary>
	public void OnClickMenu () {
		ShowPanel (m_UIpanelMainMenu, false);
		ShowPanel (m_UIpanelMenu, true);
		ShowCharacterText(m_UIpanelMenu.transform.FindChild("Anchor - Top").transform.FindChild("Panel").gameObject);
		CameraFade.StartAlphaFade( Color.white, true, 1f);
	}

	/// <summary>
	/// Switches to the story panel, shows the story backgrounds, image and text for the selected
	/// character, and writes that character back to Main.m_eCurrentSelectedPlayerType.
	/// </summary>
	public void OnClickPlay () {
		ShowPanel (m_UIpanelMainMenu, false);
		ShowPanel (m_UIpanelStory, true);
		if(m_bFinnSelect){
			m_UIpanelStoryBG.transform.FindChild("StoryBGFionna").gameObject.SetActive(false);
			m_UIpanelStoryBG.transform.FindChild("StoryBGFinn").gameObject.SetActive(true);
			m_UIpanelStoryImage.transform.FindChild("StoryBGFionna").gameObject.SetActive(false);
			m_UIpanelStoryImage.transform.FindChild("StoryBGFinn").gameObject.SetActive(true);
			m_UIpanelStorytext.transform.FindChild("lbl_textFinn").gameObject.SetActive(true);
			m_UIpanelStorytext.transform.FindChild("lbl_textFionna").gameObject.SetActive(false);
			Main.m_eCurrentSelectedPlayerType = EPlayerType.Finn;
		} else if(m_bFionnaSelect)
		{
			m_UIpanelStoryBG.transform.FindChild("StoryBGFionna").gameObject.SetActive(true);
			m_UIpanelStoryBG.transform.FindChild("StoryBGFinn").gameObject.SetActive(false);
			m_UIpanelStoryImage.transform.FindChild("StoryBGFionna").gameObject.SetActive(true);
			m_UIpanelStoryImage.transform.FindChild("StoryBGFinn").gameObject.SetActive(false);
			m_UIpanelStorytext.transform.FindChild("lbl_textFinn").gameObject.SetActive(false);
			m_UIpanelStorytext.transform.FindChild("lbl_textFionna").gameObject.SetActive(true);
			Main.m_eCurrentSelectedPlayerType = EPlayerType.Fionna;
		}
		CameraFade.StartAlphaFade( Color.white, true, 1f);
	}	

	public void OnClickCredits () {
		ShowPanel (m_UIpanelMenu, false);
		ShowPanel (m_UIpanelCredits, true);
		ShowCharacterText(m_UIpanelCredits.transform.FindChild("Anchor - Top").transform.FindChild("Panel").gameObject);
		CameraFade.StartAlphaFade( Color.white, true, 1f);
	}	

	public void OnClickInstructions () {
		ShowPanel (m_UIpanelMenu, false);
		ShowPanel (m_UIpanelInstructions, true);
		ShowCharacterText(m_UIpanelInstructions.transform.FindChild("Anchor - TopLeft").transform.FindChild("Panel").gameObject);
		CameraFade.StartAlphaFade( Color.white, true, 1f);
		// The instructions panel also swaps its right-anchored character image to match the
		// selection.
		if(m_bFinnSelect)
		{
			m_UIpanelInstructions.transform.Find("Anchor - Right/Finn_Image").gameObject.SetActive(true);
			m_UIpanelInstructions.transform.Find("Anchor - Right/Fionna_Image").gameObject.SetActive(false);
		}
		else if(m_bFionnaSelect)
		{
			m_UIpanelInstructions.transform.Find("Anchor - Right/Finn_Image").gameObject.SetActive(false);
			m_UIpanelInstructions.transform.Find("Anchor - Right/Fionna_Image").gameObject.SetActive(true);
		}
	}	

	public void OnClickSettings() {
		ShowPanel (m_UIpanelMenu, false);
		ShowPanel (m_UIpanelSettings, true);
		ShowCharacterText(m_UIpanelSettings.transform.FindChild("Anchor - Top").transform.FindChild("Panel").gameObject);
		CameraFade.StartAlphaFade( Color.white, true, 1f);
	}

	

	/// <summary>
	/// Returns to the menu panel from any of its three sub-panels by hiding all three at once.
	/// </summary>
	public void OnClickClose () {
		ShowPanel (m_UIpanelMenu, true);
		ShowPanel (m_UIpanelSettings, false);
		ShowPanel (m_UIpanelCredits, false);
		ShowPanel (m_UIpanelInstructions, false);
		CameraFade.StartAlphaFade( Color.white, true, 1f);
	}

	/// <summary>
	/// Hides both reset popups first so neither stays open after settings close.
	/// </summary>
	public void OnClickSettingsClose () {
		ShowPanel (m_UIpanelResetPopup, false);
		ShowPanel (m_UIpanelResetYesPopup, false);
		OnClickClose();
		CameraFade.StartAlphaFade( Color.white, true, 1f);
	}	

	/// <summary>
	/// Goes back to the main menu with the background snapped, without scrolling, to the current
	/// character's rest position and the other character's button shown.
	/// </summary>
	public void OnClickMenuClose () {
		ShowPanel (m_UIpanelMainMenu, true);
		ShowPanel (m_UIpanelMenu, false);

		if(m_ePlayerType == EPlayerType.Finn)
		{
			m_bEnableFionnaButton = false;
			m_bEnableFinnButton = true;
			Vector3 pos = m_panelBG.transform.localPosition;
			pos.x = BG_SCROLL_LEFTPOSITION;
			m_panelBG.transform.localPosition  = pos;
			ShowButton();
		}
		else if (m_ePlayerType == EPlayerType.Fionna)
		{
			m_bEnableFionnaButton = true;
			m_bEnableFinnButton = false;
			Vector3 pos = m_panelBG.transform.localPosition;
			pos.x = BG_SCROLL_RIGHTPOSITION;
			m_panelBG.transform.localPosition  = pos;
			ShowButton();
		}

		CameraFade.StartAlphaFade( Color.white, true, 1f);
	}
	
	//Sound
		private void PlayMainMenuSound () {
				// Destroys every GameObject that has an AudioSource, including loops left from
				// earlier scenes, so only the menu loop started below remains; Destroy takes
				// effect at the end of the frame.
				AudioSource[] gos = FindObjectsOfType<AudioSource>() as AudioSource[];
				for (int i = 0; i < gos.Length; i++) {
						Destroy(gos[i].gameObject);
				}
				// "FionaSound" holds 0 for sound on and any other value for off; a missing key is
				// written as 0, so sound starts on.
				if(PlayerPrefs.HasKey("FionaSound")){
					Main.g_bSoundOn = (PlayerPrefs.GetInt("FionaSound")==0)? true : false;
				} else {
					PlayerPrefs.SetInt("FionaSound",0);
					Main.g_bSoundOn = true;
				}

				// Tagged "MainMenuSound" so PlayFinnSound and PlayFionnaSound can find and remove
				// it.
				AudioSource sound = SoundManager.SharedInstance.PlayClip("Audio/zloop",1.0f,true);
				sound.tag = "MainMenuSound";
				sound.mute = !Main.g_bSoundOn;
	}	

	/// <summary>
	/// Replaces the Finn and menu loops, found by tag, with the Fionna loop; an existing Fionna
	/// loop is kept, so repeated calls do not stack copies.
	/// </summary>
	private void PlayFionnaSound () {

				GameObject finnSound = GameObject.FindWithTag("FinnSound");
				if(finnSound){
						Destroy(finnSound);
				}
				GameObject mainMenuSound = GameObject.FindWithTag("MainMenuSound");
				if(mainMenuSound){
						Destroy(mainMenuSound);
				}
				GameObject fionnaSound = GameObject.FindWithTag("FionnaSound");
				if(!fionnaSound){
						AudioSource fionaSound = SoundManager.SharedInstance.PlayClip("Audio/zloop1",1.0f,true);
						fionaSound.tag = "FionnaSound";
						fionaSound.mute = !Main.g_bSoundOn;
				}

	}

	/// <summary>
	/// Finn counterpart of PlayFionnaSound, removing the Fionna and menu loops and keeping any
	/// existing Finn loop.
	/// </summary>
	private void PlayFinnSound () {

				GameObject fionnaSound = GameObject.FindWithTag("FionnaSound");
				if(fionnaSound){
					Destroy(fionnaSound);
				}
				GameObject mainMenuSound = GameObject.FindWithTag("MainMenuSound");
				if(mainMenuSound){
						Destroy(mainMenuSound);
				}
				GameObject finnSound = GameObject.FindWithTag("FinnSound");
				if(!finnSound){
						AudioSource finnSnd = SoundManager.SharedInstance.PlayClip("Audio/zloop2",1.0f,true);
						finnSnd.tag = "FinnSound";
						finnSnd.mute = !Main.g_bSoundOn;
				}
	}

	public void OnClickTerms () {
		OpenURLtermsinWebview(Const.m_stermsofUse);
	}

	public void OnClickPrivacy () {
		OpenURLtermsinWebview (Const.m_sprivacyurl);
	}

	/// <summary>
	/// Opens the rate URL only when the last NetStatus check found a network; otherwise shows the
	/// no-connection panel.
	/// </summary>
	public void OnClickRateGame () {
		if(m_bInternetStatus)
		{
			Application.OpenURL(Const.m_srateGameurl);
		}
		else
		{
			ShowPanel (m_UIpanelNoConnection, true);
		}
	}

	/// <summary>
	/// Same connectivity check as OnClickRateGame, for the more-games URL.
	/// </summary>
	public void OnClickMoreCN () {
		if(m_bInternetStatus)
		{
			Application.OpenURL (Const.m_smoreCNurl);
		}
		else
		{
			ShowPanel (m_UIpanelNoConnection, true);
		}
	}

	
	public void OnClickNoConnectionClose () {
		ShowPanel (m_UIpanelNoConnection, false);
	}

	#endregion
	
	private UniWebView webview = null;
	
	/// <summary>
	/// Loads url in a web view and does nothing while a view is still held in webview. The view
	/// comes from an object tagged "Webview" with a UniWebView, otherwise from a new GameObject.
	/// OnLoadComplete shows it only after a successful load; the field is cleared on failure, on a
	/// "close" message or on an approved close, so the next call opens a fresh view.
	/// </summary>
	private void OpenURLtermsinWebview(string url)
	{
		if (webview == null) {
			GameObject webviewHolder = GameObject.FindGameObjectWithTag("Webview");
			if(webviewHolder != null){
				webview = webviewHolder.GetComponent<UniWebView>();
			}
			if(webview == null){
				GameObject go =  new GameObject("UniWebView");
				go.AddComponent<UniWebView>();			
				webview = go.GetComponent<UniWebView>();
			}

			// Zero insets make the view fill the screen.
			webview.insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
			webview.OnReceivedMessage += OnReceivedMessage;
			webview.OnLoadComplete += OnLoadComplete;
			webview.OnWebViewShouldClose += OnWebViewShouldClose;
			
			webview.url = url;
			webview.bouncesEnable = true;
			webview.Load ();
		}
	}
	
	void OnReceivedMessage(UniWebView _webView, UniWebViewMessage message) {
		
		// A message with path "close" from the page hides and destroys the view's object, detaches
		// the handlers, and clears the field so the next open creates a fresh view.
		if (string.Equals(message.path, "close")) {
			_webView.Hide();
			Destroy(_webView.gameObject);
			_webView.OnReceivedMessage -= OnReceivedMessage;
			_webView.OnLoadComplete -= OnLoadComplete;
			_webView.OnWebViewShouldClose -= OnWebViewShouldClose;
			webview = null;
		}
	}	

	/// <summary>
	/// Approves closing only the view this menu holds, clearing the field so the next open starts
	/// over; any other view is refused.
	/// </summary>
	bool OnWebViewShouldClose(UniWebView _webView) {
		if (_webView == webview) {
			webview = null;
			return true;
		}
		return false;
	}

	/// <summary>
	/// A failed load destroys the view's object and clears the field instead of showing it.
	/// </summary>
	void OnLoadComplete(UniWebView webView, bool success, string errorMessage) {
		if (success) {
				webView.Show ();
		} else {
				Destroy(webView.gameObject);
				webview = null;
		}
	}
	
	/// <summary>
	/// Copies the local character into Main before triggering EVENT_START_GAME, so listeners of
	/// that event see the choice, then switches to that character's music and fades over 0.75
	/// seconds.
	/// </summary>
	public void OnClickStoryPlay() {
		Main.m_eCurrentSelectedPlayerType = m_ePlayerType;
		EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_START_GAME,this);
		if(m_bFinnSelect){
			PlayFinnSound();
		} else if(m_bFionnaSelect){
			PlayFionnaSound();
		}
		CameraFade.StartAlphaFade( Color.white, true, 0.75f);
	}

	/// <summary>
	/// Same start as OnClickStoryPlay but leaves the current music playing.
	/// </summary>
	public void OnClickShopPlay() {
		Main.m_eCurrentSelectedPlayerType = m_ePlayerType;
		EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_START_GAME,this);
		CameraFade.StartAlphaFade( Color.white, true, 1f);
	}

	/// <summary>
	/// Puts the UI controller into the Shop state and opens the selected character's shop on its
	/// swords tab. The grid's scroll position and clip offset are zeroed while the clip size is
	/// kept, and the golden sword becomes the centred item. With no earned gems the label shows the
	/// stored total; otherwise GemCounting is armed to count up to it.
	/// </summary>
	public void OnClickStoryShop() {
		UIController.Instance.SetState(EUIState.Shop);
		ShowPanel (m_UIpanelStory, false);	

		if(m_bFinnSelect)
		{
			currentButton = m_UIShoppingforSwordsFinn;
			m_UIShoppingforSwordsFinn.gameObject.SetActive (true);
			m_UIShoppingforSpecialPowersFinn.gameObject.SetActive (false);
			m_UIShoppingforPotionsFinn.gameObject.SetActive(false);
			
			ShowPanel (m_UIpanelShoppingforFinn, true);
			ShowPanel (m_UIpanelShopping, false);
		

			m_shoppingFinnBG.gameObject.SetActive(true);
			m_shoppingFionnaBG.gameObject.SetActive(false);
			// Finn's total goes to gem_text_fionna, the same label GemCounting and DisableCount
			// use for Finn.
			if(g_iEarnedGems ==0)
			{
			gem_text_fionna.text =  PlayerPrefs.GetInt("finn_gems").ToString();
			}
			else{
				m_bEnableCounting = true;
			}
			UIDraggablePanel dragUIgrid = m_UIShoppingforSwordsFinn.transform.GetComponent<UIDraggablePanel>();
			dragUIgrid.ResetPosition();
			dragUIgrid.transform.localPosition = new Vector3(0f,0f,0f);
			// clipRange keeps its z and w, the clip size, and only its x and y offset are zeroed.
			dragUIgrid.GetComponent<UIPanel>().clipRange = new Vector4(0,0,dragUIgrid.GetComponent<UIPanel>().clipRange.z,dragUIgrid.GetComponent<UIPanel>().clipRange.w);
			dragUIgrid.GetComponentInChildren<UICenterOnChild>().centeredObject = m_UIShoppingforSwordsFinn.transform.FindChild("UIGridforSwordsFinn/ItemGoldenSword").gameObject;

		}
		else if(m_bFionnaSelect)
		{
			currentButton = m_UIShoppingforSwords;
			m_UIShoppingforSwords.gameObject.SetActive (true);
			m_UIShoppingforPotions.gameObject.SetActive (false);
			m_UIShoppingforSpecialPowersFionna.gameObject.SetActive (false);
			
			ShowPanel (m_UIpanelShopping, true);
			ShowPanel (m_UIpanelShoppingforFinn, false);
			

			m_shoppingFinnBG.gameObject.SetActive(false);
			m_shoppingFionnaBG.gameObject.SetActive(true);
			if(g_iEarnedGems ==0)
			{
				gem_text.text=PlayerPrefs.GetInt("fionna_gems").ToString();
			}
			else{
				m_bEnableCounting = true;
			}
			UIDraggablePanel dragUIgrid = m_UIShoppingforSwords.transform.GetComponent<UIDraggablePanel>();
			dragUIgrid.ResetPosition();
			dragUIgrid.transform.localPosition = new Vector3(0f,0f,0f);
			dragUIgrid.GetComponent<UIPanel>().clipRange = new Vector4(0,0,dragUIgrid.GetComponent<UIPanel>().clipRange.z,dragUIgrid.GetComponent<UIPanel>().clipRange.w);
			dragUIgrid.GetComponentInChildren<UICenterOnChild>().centeredObject = m_UIShoppingforSwords.transform.FindChild("UIGridforSwordsFionna/ItemGoldenSword").gameObject;
		}
		// The fade is skipped when the shop opens straight from Start with g_bOpenShop still set.
		if(!g_bOpenShop)
		CameraFade.StartAlphaFade( Color.white, true, 1f);
	}
	/// <summary>
	/// Gem total labels: GemCounting and DisableCount write gem_text for Fionna and gem_text_fionna
	/// for Finn, and every purchase sets both.
	/// </summary>
	public UILabel gem_text;
	public UILabel gem_text_fionna;
	private bool m_bEnableCounting = false;
	/// <summary>
	/// Gems counted so far in the running count-up; DisableCount resets it to 0.
	/// </summary>
	private int counter = 0;
	/// <summary>
	/// Stored gem total of the selected character, reloaded by EnableCount; the count-up ends on
	/// this value.
	/// </summary>
	private int gemScore;
	/// <summary>
	/// Gems earned since the shop last counted; static, read by OnClickStoryShop to decide whether
	/// to run the count-up, and zeroed by DisableCount when it finishes.
	/// </summary>
	public static int g_iEarnedGems ;

	/// <summary>
	/// Advances the count-up one step per frame while armed. The label shows gemScore -
	/// g_iEarnedGems + counter, climbing from the total before the earnings to the stored total,
	/// and the step is 1 up to 40 earned, 5 up to 400, 15 up to 4000 and 50 above. Example:
	/// gemScore 500, earned 100, step 5: shows 400, 405, ..., 500; counter then becomes 105, passes
	/// 100, and DisableCount writes 500.
	/// </summary>
	void GemCounting()
	{
		if(!m_bEnableCounting)
		{
			return;
		}
		if(Main.g_bSoundOn){
				// Starts the count sound on each step while sound is on; only the latest source is
				// kept for DisableCount to stop.
				m_GemCountSound = SoundManager.SharedInstance.PlayClip("Audio/zcount",1.0f,false);
		}

		// The flag is cleared here and re-armed by EnableCount below while counter has not passed
		// the earnings, so the count runs one step per frame until it does.
		m_bEnableCounting = false;
		if(m_bFionnaSelect)
		{

			if(g_iEarnedGems <= 40)
			{
				gem_text.text = (gemScore - g_iEarnedGems + counter).ToString();
				counter++;

			}
			else if(g_iEarnedGems>40 && g_iEarnedGems <=400)
			{
				gem_text.text = (gemScore - g_iEarnedGems + counter).ToString();
				counter = counter+5;
			}
			else if(g_iEarnedGems>400 && g_iEarnedGems <=4000)
			{
				gem_text.text = (gemScore - g_iEarnedGems + counter).ToString();
				counter = counter+15;
			}
			else if(g_iEarnedGems>4000)
			{
				gem_text.text = (gemScore - g_iEarnedGems + counter).ToString();
				counter = counter+50;
			}

		}
		else if(m_bFinnSelect)
		{
			if(g_iEarnedGems <= 40)
			{
				gem_text_fionna.text = (gemScore - g_iEarnedGems + counter).ToString();
				counter++;
				
			}
			else if(g_iEarnedGems>40 && g_iEarnedGems <=400)
			{
				gem_text_fionna.text = (gemScore - g_iEarnedGems + counter).ToString();
				counter = counter+5;
			}
			else if(g_iEarnedGems>400 && g_iEarnedGems <=4000)
			{
				gem_text_fionna.text = (gemScore - g_iEarnedGems + counter).ToString();
				counter = counter+15;
			}
			else if(g_iEarnedGems>4000)
			{
				gem_text_fionna.text = (gemScore - g_iEarnedGems + counter).ToString();
				counter = counter+50;
			}
		}
		if (counter <= g_iEarnedGems) {
						EnableCount();
				} else {
						DisableCount();
				}
	}

	/// <summary>
	/// Re-arms the count-up and reloads gemScore from the selected character's PlayerPrefs key.
	/// </summary>
	void EnableCount()
	{
		m_bEnableCounting = true;
		gemScore = m_bFionnaSelect ? (PlayerPrefs.GetInt("fionna_gems")) : (PlayerPrefs.GetInt("finn_gems"));
	}
	/// <summary>
	/// Ends the count-up by clearing the earnings and counter, writing the exact stored total to
	/// the character's label and stopping the count sound; because the label is written before
	/// counter grows, an overshooting step is never displayed.
	/// </summary>
	void DisableCount()
	{
		g_iEarnedGems = 0;
		counter = 0;
		if(m_bFionnaSelect)
		{
			gem_text.text = gemScore.ToString();
		}
		else if(m_bFinnSelect)
		{
			gem_text_fionna.text = gemScore.ToString();
		}
		if(m_GemCountSound != null)
			m_GemCountSound.Stop();
	}
	/// <summary>
	/// Removes the touch listeners so the shared EventHandler stops calling into a destroyed menu.
	/// </summary>
	void OnDestroy()
	{
		UnRegisterEvents();
	}

	void SetPanelBeads(GameObject panelBeads,int id,EPowerCategory powerCat)
	{
		m_powerUplevel = 0;
		if(Helper.GetPowerLevel(powerCat,id)==1)
		{
			panelBeads.transform.FindChild("UISpritebeadone").GetComponent<UISprite>().enabled = true;
			m_powerUplevel = 1;
		}
		else if(Helper.GetPowerLevel(powerCat,id)==2)
		{
			panelBeads.transform.FindChild("UISpritebeadone").GetComponent<UISprite>().enabled = true;
			panelBeads.transform.FindChild("UISpritebeadtwo").GetComponent<UISprite>().enabled = true;
			m_powerUplevel = 2;
		}
		else if(Helper.GetPowerLevel(powerCat,id)==3)
		{
			panelBeads.transform.FindChild("UISpritebeadone").GetComponent<UISprite>().enabled = true;
			panelBeads.transform.FindChild("UISpritebeadtwo").GetComponent<UISprite>().enabled = true;
			panelBeads.transform.FindChild("UISpritebeadthree").GetComponent<UISprite>().enabled = true;
			m_powerUplevel = 3;
		}
		else
		{
			panelBeads.transform.parent.FindChild("UISlicedSprite").GetComponent<UISprite>().enabled = true;
			panelBeads.transform.FindChild("UISpritebeadone").GetComponent<UISprite>().enabled = false;
			panelBeads.transform.FindChild("UISpritebeadtwo").GetComponent<UISprite>().enabled = false;
			panelBeads.transform.FindChild("UISpritebeadthree").GetComponent<UISprite>().enabled = false;
		}
	}
	private int m_powerUplevel;
	int GetLevel()
	{
		return m_powerUplevel;
	}

	/// <summary>
	/// Swaps the toggle buttons, persists "FionaSound" as 1 and mutes every AudioSource currently
	/// in the scene.
	/// </summary>
	public void OnClickSoundOff()
	{
		m_btnSoundOn.gameObject.SetActive(true);
		m_btnSoundOff.gameObject.SetActive(false);
		Main.g_bSoundOn = false;
				PlayerPrefs.SetInt("FionaSound",1);
				AudioSource[] snd = FindObjectsOfType<AudioSource>() as AudioSource[];
				for (int i = 0; i < snd.Length; i++) {
					snd[i].mute = !Main.g_bSoundOn;
				}
	}
	/// <summary>
	/// Reverse of OnClickSoundOff: persists 0 and unmutes every AudioSource.
	/// </summary>
	public void OnClickSoundOn()
	{
		m_btnSoundOff.gameObject.SetActive(true);
		m_btnSoundOn.gameObject.SetActive(false);
		Main.g_bSoundOn = true;
				PlayerPrefs.SetInt("FionaSound",0);
				AudioSource[] snd = FindObjectsOfType<AudioSource>() as AudioSource[];
				for (int i = 0; i < snd.Length; i++) {
					snd[i].mute = !Main.g_bSoundOn;
				}
	}
	/// <summary>
	/// Routes a buy press by the tag of the centred item, "Swords", "Specials" or "Potions"; any
	/// other tag does nothing.
	/// </summary>
	public void OnClickShoppingBuy()
	{
		string currentBtnTag = CenterAnimation.CurrentItem().tag;
		switch(currentBtnTag)
		{
		case "Swords":
			OnClickSwordsItem();
			break;
		case "Specials":
			OnClickSpecialsItem();
			break;
		case "Potions":
			OnClickPotionsItem();
			break;
		}
	}

	/// <summary>
	/// The name is checked on CenterAnimation.CurrentItem, while the object passed to the purchase
	/// comes from CollisionDetect.GetBuyTransformItem; names other than the four swords do nothing.
	/// </summary>
	public void OnClickSwordsItem()
	{
		switch(CenterAnimation.CurrentItem().name)
		{
		case "ItemCrystalSword":
		case "ItemDemonSword":
		case "ItemGoldenSword":
		case "ItemRootSword":
			if(m_bFionnaSelect)
				CheckConditionforSwordsBuy(CollisionDetect.GetBuyTransformItem().gameObject);
			else if(m_bFinnSelect)
				CheckConditionforSwordsBuyFinn(CollisionDetect.GetBuyTransformItem().gameObject);
			break;


		}
	}
	/// <summary>
	/// Buys the next level of a Finn sword. The item's price label decides the state, with "MAX"
	/// meaning all three levels are bought. The name minus its "Item" prefix, e.g.
	/// "ItemGoldenSword" to "GoldenSword", selects the price multiplier and the power index. An
	/// affordable price deducts and saves the gems, lights one bead, saves the next price under the
	/// name plus "finn" and raises the power level by one, up to 3.
	/// </summary>
	private void CheckConditionforSwordsBuyFinn(GameObject sword)
	{
		// GemCount, Currentprice and swordname are scratch fields shared by every purchase
		// handler, each set afresh before use.
		GemCount = PlayerPrefs.GetInt("finn_gems");
		print("Gem count : " + GemCount);
		if(sword.transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text != "MAX")
		{
			// int.Parse throws on any label text other than "MAX" that is not a whole number.
			Currentprice = int.Parse(sword.transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text);
			swordname = sword.gameObject.name.Substring(4);
			// An unaffordable price leaves gems, labels and levels unchanged.
			if(Currentprice <= GemCount)
			{
				GemCount = GemCount - Currentprice;
						gem_text.text = GemCount.ToString();
						gem_text_fionna.text = GemCount.ToString();
				PlayerPrefs.SetInt("finn_gems",GemCount);
				if(m_bFinnSelect)
				{
					if(Currentprice == (Sword.GetSwordInstance().GetSwordIncrementFactorFinn() * Sword.GetSwordInstance().GetSwordMultiplierFactor(swordname)))
					{
						sword.transform.FindChild("PanelBeads").transform.FindChild("UISpritebeadone").GetComponent<UISprite>().enabled = true;
						Currentprice = Currentprice + Sword.GetSwordInstance().GetSwordIncrementFactorFinn();
						PlayerPrefs.SetString(swordname+"finn", Currentprice.ToString());
					}						
					else if(Currentprice == (Sword.GetSwordInstance().GetSwordIncrementFactorFinn() * (Sword.GetSwordInstance().GetSwordMultiplierFactor(swordname)+1)))
					{
						sword.transform.FindChild("PanelBeads").transform.FindChild("UISpritebeadtwo").GetComponent<UISprite>().enabled = true;
						Currentprice = Currentprice + Sword.GetSwordInstance().GetSwordIncrementFactorFinn();
						PlayerPrefs.SetString(swordname+"finn",Currentprice.ToString());
					}
					else if(Currentprice == (Sword.GetSwordInstance().GetSwordIncrementFactorFinn() * (Sword.GetSwordInstance().GetSwordMultiplierFactor(swordname)+2)))
					{
						sword.transform.FindChild("PanelBeads").transform.FindChild("UISpritebeadthree").GetComponent<UISprite>().enabled = true;
						Currentprice = 0;
						PlayerPrefs.SetString(swordname+"finn",Currentprice.ToString());
					}
				}

				// A next price of 0 marks the item maxed: the label reads "MAX", which later
				// purchases check first, and both Finn buy buttons are hidden.
				if(Currentprice!=0)
					sword.transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text = Currentprice.ToString();
				else
				{
					sword.transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text = "MAX";
					m_btnBuyActiveFinn.SetActive(false);
					m_btnBuyInactiveFinn.SetActive(false);
				}

				// Sword power indexes are GoldenSword 0, RootSword 1, CrystalSword 2 and
				// DemonSword 3; the level stops at 3 and Global.New_Sword records the index that
				// was raised.
				if(swordname=="GoldenSword")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Swords,0);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Swords,0,currentlevel);
					Global.New_Sword = 0;
					}
				}
				else if(swordname=="RootSword")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Swords,1);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Swords,1,currentlevel);
					Global.New_Sword = 1;
					}
				}
				else if(swordname=="CrystalSword")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Swords,2);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Swords,2,currentlevel);
					Global.New_Sword = 2;
					}

				}
				else if(swordname=="DemonSword")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Swords,3);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Swords,3,currentlevel);
					Global.New_Sword = 3;
					}
				}

				// Swaps the item's background to the orange sprite to mark it as bought.
				sword.transform.FindChild("UISlicedSprite").GetComponent<UISprite>().enabled = false;
				sword.transform.FindChild("UISlicedSpriteOrange").GetComponent<UISprite>().enabled = true;
			}
		}
	}
	/// <summary>
	/// Fionna counterpart of CheckConditionforSwordsBuyFinn with the same tiers and power indexes,
	/// using the non-Finn increment factor, the "fionna_gems" balance, the "fionna" price key
	/// suffix and the Fionna buy buttons.
	/// </summary>
	private void CheckConditionforSwordsBuy(GameObject sword)
	{
		
		GemCount = PlayerPrefs.GetInt("fionna_gems");
		if(sword.transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text != "MAX")
		{
			Currentprice = int.Parse(sword.transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text);
			swordname = sword.gameObject.name.Substring(4);
			if(Currentprice <= GemCount)
			{
				GemCount = GemCount - Currentprice;
						gem_text.text = GemCount.ToString();
						gem_text_fionna.text = GemCount.ToString();
				PlayerPrefs.SetInt("fionna_gems",GemCount);
				if(m_bFionnaSelect)
				{
					if(Currentprice == (Sword.GetSwordInstance().GetSwordIncrementFactor() * Sword.GetSwordInstance().GetSwordMultiplierFactor(swordname)))
					{
						sword.transform.FindChild("PanelBeads").transform.FindChild("UISpritebeadone").GetComponent<UISprite>().enabled = true;
						Currentprice = Currentprice + Sword.GetSwordInstance().GetSwordIncrementFactor();
						PlayerPrefs.SetString(swordname+"fionna", Currentprice.ToString());
					}						
					else if(Currentprice == (Sword.GetSwordInstance().GetSwordIncrementFactor() * (Sword.GetSwordInstance().GetSwordMultiplierFactor(swordname)+1)))
					{
						sword.transform.FindChild("PanelBeads").transform.FindChild("UISpritebeadtwo").GetComponent<UISprite>().enabled = true;
						Currentprice = Currentprice + Sword.GetSwordInstance().GetSwordIncrementFactor();
						PlayerPrefs.SetString(swordname+"fionna",Currentprice.ToString());
					}
					else if(Currentprice == (Sword.GetSwordInstance().GetSwordIncrementFactor() * (Sword.GetSwordInstance().GetSwordMultiplierFactor(swordname)+2)))
					{
						sword.transform.FindChild("PanelBeads").transform.FindChild("UISpritebeadthree").GetComponent<UISprite>().enabled = true;
						Currentprice = 0;
						PlayerPrefs.SetString(swordname+"fionna",Currentprice.ToString());
					}
				}

				if(Currentprice!=0)
					sword.transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text = Currentprice.ToString();
				else
				{
					sword.transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text = "MAX";
					m_btnBuyActive.SetActive(false);
					m_btnBuyInactive.SetActive(false);
				}
				
				if(swordname=="GoldenSword")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Swords,0);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Swords,0,currentlevel);
					Global.New_Sword = 0;
					}
				}
				else if(swordname=="RootSword")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Swords,1);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Swords,1,currentlevel);
					Global.New_Sword = 1;
					}
				}
				else if(swordname=="CrystalSword")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Swords,2);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Swords,2,currentlevel);
					Global.New_Sword = 2;
					}
				}
				else if(swordname=="DemonSword")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Swords,3);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Swords,3,currentlevel);
					Global.New_Sword = 3;
					}
				}

				sword.transform.FindChild("UISlicedSprite").GetComponent<UISprite>().enabled = false;
				sword.transform.FindChild("UISlicedSpriteOrange").GetComponent<UISprite>().enabled = true;
			}
		}
	}

	private int Currentprice;
	private string swordname;
	private int GemCount;
	/// <summary>
	/// Buys the next level of a Finn potion with the same three-tier price steps and MAX handling
	/// as swords, using the Finn potion increment factor, "finn_gems" and the "finn" price key
	/// suffix. Potion power indexes are Energy 0, Flight 1, Freeze 2, Flight2 3 and Flight3 4, each
	/// stopping at level 3 with Global.New_Potion set to the raised index.
	/// </summary>
	private void CheckConditionforPotionBuyFinn(GameObject potion)
	{
		GemCount = PlayerPrefs.GetInt("finn_gems");
		if(potion.transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text!= "MAX")
		{
		Currentprice = int.Parse(potion.transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text);
		// Substring(4) drops the "Item" prefix, so "ItemFlight2" becomes "Flight2".
		potionname = potion.gameObject.name.Substring(4);
			if(Currentprice <= GemCount)
			{
				GemCount = GemCount - Currentprice;
						gem_text.text = GemCount.ToString();
						gem_text_fionna.text = GemCount.ToString();
				PlayerPrefs.SetInt("finn_gems",GemCount);
				if(Currentprice == (Potion.GetPotionInstance().GetPotionIncrementFactorFinn() * Potion.GetPotionInstance().GetPotionMultiplierFactor(potionname)))
				{
					potion.transform.FindChild("PanelBeads").transform.FindChild("UISpritebeadone").GetComponent<UISprite>().enabled = true;
					Currentprice = Currentprice + Potion.GetPotionInstance().GetPotionIncrementFactorFinn();
					PlayerPrefs.SetString(potionname+"finn", Currentprice.ToString());
				}						
				else if(Currentprice == (Potion.GetPotionInstance().GetPotionIncrementFactorFinn() * (Potion.GetPotionInstance().GetPotionMultiplierFactor(potionname)+1)))
				{
					potion.transform.FindChild("PanelBeads").transform.FindChild("UISpritebeadtwo").GetComponent<UISprite>().enabled = true;
					Currentprice = Currentprice + Potion.GetPotionInstance().GetPotionIncrementFactorFinn();
					PlayerPrefs.SetString(potionname+"finn",Currentprice.ToString());
				}
				else if(Currentprice == (Potion.GetPotionInstance().GetPotionIncrementFactorFinn() * (Potion.GetPotionInstance().GetPotionMultiplierFactor(potionname)+2)))
				{
					potion.transform.FindChild("PanelBeads").transform.FindChild("UISpritebeadthree").GetComponent<UISprite>().enabled = true;
					Currentprice = 0;
					PlayerPrefs.SetString(potionname+"finn",Currentprice.ToString());
				}
				if(Currentprice!=0)
					potion.transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text = Currentprice.ToString();
				else
				{
					potion.transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text = "MAX";
					m_btnBuyActiveFinn.SetActive(false);
					m_btnBuyInactiveFinn.SetActive(false);
				}

				if(potionname == "Energy")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Potions,0);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Potions,0,currentlevel);
					Global.New_Potion = 0;
					}
				}
				else if(potionname == "Flight")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Potions,1);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Potions,1,currentlevel);
					Global.New_Potion = 1;
					}
				}
				else if(potionname == "Freeze")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Potions,2);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Potions,2,currentlevel);
					Global.New_Potion = 2;
					}
				}
				else if(potionname == "Flight2")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Potions,3);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Potions,3,currentlevel);
					Global.New_Potion = 3;
					}
				}
				else if(potionname == "Flight3")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Potions,4);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Potions,4,currentlevel);
					Global.New_Potion = 4;
					}
				}
				potion.transform.FindChild("UISlicedSprite").GetComponent<UISprite>().enabled = false;
				potion.transform.FindChild("UISlicedSpriteOrange").GetComponent<UISprite>().enabled = true;
			}
		}
	}
	string potionname;
	/// <summary>
	/// Fionna counterpart of CheckConditionforPotionBuyFinn, using the non-Finn potion increment
	/// factor, "fionna_gems", the "fionna" price key suffix and the Fionna buy buttons.
	/// </summary>
	private void CheckConditionforPotionsBuy(GameObject potion)
	{
		
		GemCount = PlayerPrefs.GetInt("fionna_gems");
		if(potion.transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text!= "MAX")
		{
			Currentprice = int.Parse(potion.transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text);
			potionname = potion.gameObject.name.Substring(4);
			if(Currentprice <= GemCount)
			{
				GemCount = GemCount - Currentprice;
						gem_text.text = GemCount.ToString();
						gem_text_fionna.text = GemCount.ToString();
				PlayerPrefs.SetInt("fionna_gems",GemCount);
				if(Currentprice == (Potion.GetPotionInstance().GetPotionIncrementFactor() * Potion.GetPotionInstance().GetPotionMultiplierFactor(potionname)))
				{
					potion.transform.FindChild("PanelBeads").transform.FindChild("UISpritebeadone").GetComponent<UISprite>().enabled = true;
					Currentprice = Currentprice + Potion.GetPotionInstance().GetPotionIncrementFactor();
					PlayerPrefs.SetString(potionname+"fionna", Currentprice.ToString());
				}						
				else if(Currentprice == (Potion.GetPotionInstance().GetPotionIncrementFactor() * (Potion.GetPotionInstance().GetPotionMultiplierFactor(potionname)+1)))
				{
					potion.transform.FindChild("PanelBeads").transform.FindChild("UISpritebeadtwo").GetComponent<UISprite>().enabled = true;
					Currentprice = Currentprice + Potion.GetPotionInstance().GetPotionIncrementFactor();
					PlayerPrefs.SetString(potionname+"fionna",Currentprice.ToString());
				}
				else if(Currentprice == (Potion.GetPotionInstance().GetPotionIncrementFactor() * (Potion.GetPotionInstance().GetPotionMultiplierFactor(potionname)+2)))
				{
					potion.transform.FindChild("PanelBeads").transform.FindChild("UISpritebeadthree").GetComponent<UISprite>().enabled = true;
					Currentprice = 0;
					PlayerPrefs.SetString(potionname+"fionna",Currentprice.ToString());
				}
				if(Currentprice!=0)
					potion.transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text = Currentprice.ToString();
				else
				{
					potion.transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text = "MAX";
					m_btnBuyActive.SetActive(false);
					m_btnBuyInactive.SetActive(false);
				}

				if(potionname == "Energy")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Potions,0);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Potions,0,currentlevel);
					Global.New_Potion = 0;
					}
				}
				else if(potionname == "Flight")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Potions,1);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Potions,1,currentlevel);
					Global.New_Potion = 1;
					}
				}
				else if(potionname == "Freeze")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Potions,2);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Potions,2,currentlevel);
					Global.New_Potion = 2;
					}
				}
				else if(potionname == "Flight2")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Potions,3);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Potions,3,currentlevel);
					Global.New_Potion = 3;
					}
				}
				else if(potionname == "Flight3")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Potions,4);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Potions,4,currentlevel);
					Global.New_Potion = 4;
					}
				}
				potion.transform.FindChild("UISlicedSprite").GetComponent<UISprite>().enabled = false;
				potion.transform.FindChild("UISlicedSpriteOrange").GetComponent<UISprite>().enabled = true;
			}
		}
	}

	private string powername;
	/// <summary>
	/// Buys the next level of a Finn special power with the same price tiers and MAX handling as
	/// swords, using the Finn special increment factor and "finn_gems". KnifeStorm raises index 0,
	/// Fireballs 1, Neptr 2, "Marc" or "Marsh" 3, and "Lord" or "LordMonocromicorn" 4, each
	/// stopping at level 3 with Global.New_Special set to the raised index.
	/// </summary>
	private void CheckConditionforSpecialPowersBuyFinn(GameObject power)
	{
		GemCount = PlayerPrefs.GetInt("finn_gems");
		if(power.transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text!= "MAX")
		{
			Currentprice = int.Parse(power.transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text);
			powername = power.gameObject.name.Substring(4);
			if(Currentprice <= GemCount)
			{
				GemCount = GemCount - Currentprice;
						gem_text.text = GemCount.ToString();
						gem_text_fionna.text = GemCount.ToString();
				PlayerPrefs.SetInt("finn_gems",GemCount);

				if(m_bFinnSelect)
				{
					gem_text.text = GemCount.ToString();
					if(Currentprice == (SpecialPowers.GetSpecialPowerInstance().GetSpecialPowerIncrementFactorFinn() * SpecialPowers.GetSpecialPowerInstance().GetSpecialPowerMultiplierFactor(powername)))
					{
						power.transform.FindChild("PanelBeads").transform.FindChild("UISpritebeadone").GetComponent<UISprite>().enabled = true;
						Currentprice = Currentprice + SpecialPowers.GetSpecialPowerInstance().GetSpecialPowerIncrementFactorFinn();
					}						
					else if(Currentprice == (SpecialPowers.GetSpecialPowerInstance().GetSpecialPowerIncrementFactorFinn() * (SpecialPowers.GetSpecialPowerInstance().GetSpecialPowerMultiplierFactor(powername)+1)))
					{
						power.transform.FindChild("PanelBeads").transform.FindChild("UISpritebeadtwo").GetComponent<UISprite>().enabled = true;
						Currentprice = Currentprice + SpecialPowers.GetSpecialPowerInstance().GetSpecialPowerIncrementFactorFinn();
					}
					else if(Currentprice == (SpecialPowers.GetSpecialPowerInstance().GetSpecialPowerIncrementFactorFinn() * (SpecialPowers.GetSpecialPowerInstance().GetSpecialPowerMultiplierFactor(powername)+2)))
					{
						power.transform.FindChild("PanelBeads").transform.FindChild("UISpritebeadthree").GetComponent<UISprite>().enabled = true;
						Currentprice = 0;
					}
				}
				if(Currentprice!=0)
					power.transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text = Currentprice.ToString();
				else
				{
					power.transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text = "MAX";
					m_btnBuyActiveFinn.SetActive(false);
					m_btnBuyInactiveFinn.SetActive(false);

				}
				power.transform.FindChild("UISlicedSprite").GetComponent<UISprite>().enabled = false;
				power.transform.FindChild("UISlicedSpriteOrange").GetComponent<UISprite>().enabled = true;


				if(powername == "KnifeStorm")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Specials,0);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Specials,0,currentlevel);
					Global.New_Special = 0;
					}
				}
				else if(powername == "Fireballs")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Specials,1);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Specials,1,currentlevel);
					Global.New_Special = 1;
					}
				}
				else if(powername == "Neptr")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Specials,2);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Specials,2,currentlevel);
					Global.New_Special = 2;
					}
				}			
				else if(powername == "Marc" || powername == "Marsh")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Specials,3);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Specials,3,currentlevel);
					Global.New_Special = 3;
					}
				}
				else if(powername == "Lord")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Specials,4);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Specials,4,currentlevel);
					Global.New_Special = 4;
					}
				}
				else if(powername == "LordMonocromicorn")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Specials,4);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Specials,4,currentlevel);
					Global.New_Special = 4;
					}
				}

			}
		}
	}
	/// <summary>
	/// Fionna counterpart of CheckConditionforSpecialPowersBuyFinn, using the non-Finn special
	/// increment factor, "fionna_gems" and the Fionna buy buttons, with the same power indexes.
	/// </summary>
	private void CheckConditionforSpecialPowersBuy(GameObject power)
	{
		
		GemCount = PlayerPrefs.GetInt("fionna_gems");
		if(power.transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text!= "MAX")
		{
			Currentprice = int.Parse(power.transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text);
			powername = power.gameObject.name.Substring(4);
			if(Currentprice <= GemCount)
			{
				GemCount = GemCount - Currentprice;
						gem_text.text = GemCount.ToString();
						gem_text_fionna.text = GemCount.ToString();
				PlayerPrefs.SetInt("fionna_gems",GemCount);

				if(m_bFionnaSelect)
				{
					if(Currentprice == (SpecialPowers.GetSpecialPowerInstance().GetSpecialPowerIncrementFactor() * SpecialPowers.GetSpecialPowerInstance().GetSpecialPowerMultiplierFactor(powername)))
					{
						power.transform.FindChild("PanelBeads").transform.FindChild("UISpritebeadone").GetComponent<UISprite>().enabled = true;
						Currentprice = Currentprice + SpecialPowers.GetSpecialPowerInstance().GetSpecialPowerIncrementFactor();
					}						
					else if(Currentprice == (SpecialPowers.GetSpecialPowerInstance().GetSpecialPowerIncrementFactor() * (SpecialPowers.GetSpecialPowerInstance().GetSpecialPowerMultiplierFactor(powername)+1)))
					{
						power.transform.FindChild("PanelBeads").transform.FindChild("UISpritebeadtwo").GetComponent<UISprite>().enabled = true;
						Currentprice = Currentprice + SpecialPowers.GetSpecialPowerInstance().GetSpecialPowerIncrementFactor();
					}
					else if(Currentprice == (SpecialPowers.GetSpecialPowerInstance().GetSpecialPowerIncrementFactor() * (SpecialPowers.GetSpecialPowerInstance().GetSpecialPowerMultiplierFactor(powername)+2)))
					{
						power.transform.FindChild("PanelBeads").transform.FindChild("UISpritebeadthree").GetComponent<UISprite>().enabled = true;
						Currentprice = 0;
					}
				}
				if(Currentprice!=0)
					power.transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text = Currentprice.ToString();
				else
				{
					power.transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text = "MAX";
					m_btnBuyActive.SetActive(false);
					m_btnBuyInactive.SetActive(false);
				}
				power.transform.FindChild("UISlicedSprite").GetComponent<UISprite>().enabled = false;
				power.transform.FindChild("UISlicedSpriteOrange").GetComponent<UISprite>().enabled = true;


				if(powername == "KnifeStorm")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Specials,0);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Specials,0,currentlevel);
					Global.New_Special = 0;
					}
				}
				else if(powername == "Fireballs")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Specials,1);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Specials,1,currentlevel);
					Global.New_Special = 1;
					}
				}
				else if(powername == "Neptr")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Specials,2);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Specials,2,currentlevel);
					Global.New_Special = 2;
					}
				}			
				else if(powername == "Marc" || powername == "Marsh")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Specials,3);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Specials,3,currentlevel);
					Global.New_Special = 3;
					}
				}
				else if(powername == "Lord" || powername == "LordMonocromicorn")
				{
					int currentlevel = Helper.GetPowerLevel(EPowerCategory.Specials,4);
					if(currentlevel < 3)
					{
					currentlevel++;
					Helper.SetPowerLevel(EPowerCategory.Specials,4,currentlevel);
					Global.New_Special = 4;
					}
				}
			}
		}
	}
	/// <summary>
	/// Accepts the five potion item names and routes to the Finn or Fionna purchase by the
	/// selection flags; other names do nothing.
	/// </summary>
	public void OnClickPotionsItem()
	{
		switch(CenterAnimation.CurrentItem().name)
		{
		case "ItemEnergy":
		case "ItemFlight":
		case "ItemFreeze":
		case "ItemFlight2":
		case "ItemFlight3":
			if(m_bFinnSelect)
				CheckConditionforPotionBuyFinn(CollisionDetect.GetBuyTransformItem().gameObject);
			else if(m_bFionnaSelect)
				CheckConditionforPotionsBuy(CollisionDetect.GetBuyTransformItem().gameObject);
				break;
		}
	}
	/// <summary>
	/// Accepts the seven special item names and routes to the Finn or Fionna purchase by the
	/// selection flags; other names do nothing.
	/// </summary>
	public void OnClickSpecialsItem()
	{
		switch(CenterAnimation.CurrentItem().name)
		{
		case "ItemFireballs":
		case "ItemKnifeStorm":
		case "ItemLordMonocromicorn":
		case "ItemMarsh":
		case "ItemNeptr":
		case "ItemMarc":
		case "ItemLord":
			if(m_bFinnSelect)
				CheckConditionforSpecialPowersBuyFinn(CollisionDetect.GetBuyTransformItem().gameObject);
			else if(m_bFionnaSelect)
				CheckConditionforSpecialPowersBuy(CollisionDetect.GetBuyTransformItem().gameObject);
			break;

		}
	}
	/// <summary>
	/// Leaves the shop for the main menu: restarts the menu loop, hides both shop panels, restores
	/// the Fionna tab colliders to the swords-selected state, and snaps the background to the
	/// current character with the other character's button shown.
	/// </summary>
	public void OnClickShoppingMainmenu()
	{
		PlaySoundOnClickMainMenu ();
		ShowPanel (m_UIpanelShopping, false);	
		ShowPanel (m_UIpanelShoppingforFinn, false);	
		ShowPanel (m_UIpanelMainMenu, true);
		// The swords tab collider is off because swords is the tab OnClickStoryShop shows first;
		// the other two stay clickable.
		m_btnSwords.collider.enabled = false;
		m_btnSpecials.collider.enabled = true;
		m_btnPotions.collider.enabled = true;

		if(m_ePlayerType == EPlayerType.Finn)
		{
			m_bEnableFionnaButton = false;
			m_bEnableFinnButton = true;
			Vector3 pos = m_panelBG.transform.localPosition;
			pos.x = BG_SCROLL_LEFTPOSITION;
			m_panelBG.transform.localPosition  = pos;
			ShowButton();
		}
		else if (m_ePlayerType == EPlayerType.Fionna)
		{
			m_bEnableFionnaButton = true;
			m_bEnableFinnButton = false;
			Vector3 pos = m_panelBG.transform.localPosition;
			pos.x = BG_SCROLL_RIGHTPOSITION;
			m_panelBG.transform.localPosition  = pos;
			ShowButton();
		}

	}

	/// <summary>
	/// This destroys the sounds' GameObjects, tags and all, before starting a fresh menu loop.
	/// </summary>
	void PlaySoundOnClickMainMenu()
	{
		AudioSource[] gos = FindObjectsOfType<AudioSource>() as AudioSource[];
		for (int i = 0; i < gos.Length; i++) {
			Destroy(gos[i].gameObject);
		}

		// Unlike PlayMainMenuSound, this keeps the current Main.g_bSoundOn value without reading
		// PlayerPrefs.
		AudioSource sound = SoundManager.SharedInstance.PlayClip("Audio/zloop",1.0f,true);
		sound.tag = "MainMenuSound";
		sound.mute = !Main.g_bSoundOn;
	}

	/// <summary>
	/// Switches the Fionna shop to swords unless it is already there: shows only the swords grid,
	/// disables the swords tab collider, and resets the grid scroll with the golden sword centred.
	/// </summary>
	public void OnClickShoppingSwords()
	{
			if (currentButton == m_UIShoppingforSwords)
					return;
		currentButton = m_UIShoppingforSwords;
		m_UIShoppingforSwords.gameObject.SetActive (true);
		m_UIShoppingforSpecialPowersFionna.gameObject.SetActive (false);
		m_UIShoppingforPotions.gameObject.SetActive(false);
		m_btnSwords.collider.enabled = false;
		m_btnSpecials.collider.enabled = true;
		m_btnPotions.collider.enabled = true;

		UIDraggablePanel dragUIgrid = m_UIShoppingforSwords.transform.GetComponent<UIDraggablePanel>();
		dragUIgrid.ResetPosition();
		dragUIgrid.transform.localPosition = new Vector3(0f,0f,0f);
		dragUIgrid.GetComponent<UIPanel>().clipRange = new Vector4(0,0,dragUIgrid.GetComponent<UIPanel>().clipRange.z,dragUIgrid.GetComponent<UIPanel>().clipRange.w);
		dragUIgrid.GetComponentInChildren<UICenterOnChild>().centeredObject = m_UIShoppingforSwords.transform.FindChild("UIGridforSwordsFionna/ItemGoldenSword").gameObject;
	}
	/// <summary>
	/// Finn counterpart of OnClickShoppingSwords, using the Finn grid and tab buttons.
	/// </summary>
	public void OnClickShoppinSwordsFinn()
	{
			if (currentButton == m_UIShoppingforSwordsFinn)
					return;
			
		currentButton = m_UIShoppingforSwordsFinn;

		m_UIShoppingforSwordsFinn.gameObject.SetActive (true);
		m_UIShoppingforSpecialPowersFinn.gameObject.SetActive (false);
		m_UIShoppingforPotionsFinn.gameObject.SetActive(false);

		m_btnPotionsFinn.collider.enabled = true;
		m_btnSpecialsFinn.collider.enabled = true;
		m_btnSwordsFinn.collider.enabled = false;

		UIDraggablePanel dragUIgrid = m_UIShoppingforSwordsFinn.transform.GetComponent<UIDraggablePanel>();
		dragUIgrid.ResetPosition();
		dragUIgrid.transform.localPosition = new Vector3(0f,0f,0f);
		dragUIgrid.GetComponent<UIPanel>().clipRange = new Vector4(0,0,dragUIgrid.GetComponent<UIPanel>().clipRange.z,dragUIgrid.GetComponent<UIPanel>().clipRange.w);
		dragUIgrid.GetComponentInChildren<UICenterOnChild>().centeredObject = m_UIShoppingforSwordsFinn.transform.FindChild("UIGridforSwordsFinn/ItemGoldenSword").gameObject;
	}

	/// <summary>
	/// Switches the Finn shop to potions, centred on the energy item; there is no currentButton
	/// check here, and the disabled potions collider is what blocks a repeat press.
	/// </summary>
	public void OnClickShoppingPotionsFinn()
	{

		currentButton = m_UIShoppingforPotionsFinn;
		m_UIShoppingforSwordsFinn.gameObject.SetActive (false);
		m_UIShoppingforSpecialPowersFinn.gameObject.SetActive (false);
		m_UIShoppingforPotionsFinn.gameObject.SetActive(true);

		m_btnPotionsFinn.collider.enabled = false;
		m_btnSpecialsFinn.collider.enabled = true;
		m_btnSwordsFinn.collider.enabled = true;

		UIDraggablePanel dragUIgrid = m_UIShoppingforPotionsFinn.transform.GetComponent<UIDraggablePanel>();
		dragUIgrid.ResetPosition();
		dragUIgrid.transform.localPosition = new Vector3(0f,0f,0f);
		dragUIgrid.GetComponent<UIPanel>().clipRange = new Vector4(0,0,dragUIgrid.GetComponent<UIPanel>().clipRange.z,dragUIgrid.GetComponent<UIPanel>().clipRange.w);
		dragUIgrid.GetComponentInChildren<UICenterOnChild>().centeredObject = m_UIShoppingforPotionsFinn.transform.FindChild("UIGridforPotionsFinn/ItemEnergy").gameObject;
	}
	/// <summary>
	/// Fionna counterpart of OnClickShoppingPotionsFinn.
	/// </summary>
	public void OnClickShoppingPotions()
	{
		currentButton = m_UIShoppingforPotions;
		m_UIShoppingforSwords.gameObject.SetActive (false);
		m_UIShoppingforSpecialPowersFionna.gameObject.SetActive (false);
		m_UIShoppingforPotions.gameObject.SetActive(true);

		m_btnPotions.collider.enabled = false;
		m_btnSpecials.collider.enabled = true;
		m_btnSwords.collider.enabled = true;

		UIDraggablePanel dragUIgrid = m_UIShoppingforPotions.transform.GetComponent<UIDraggablePanel>();
		dragUIgrid.ResetPosition();
		dragUIgrid.transform.localPosition = new Vector3(0f,0f,0f);
		dragUIgrid.GetComponent<UIPanel>().clipRange = new Vector4(0,0,dragUIgrid.GetComponent<UIPanel>().clipRange.z,dragUIgrid.GetComponent<UIPanel>().clipRange.w);
		dragUIgrid.GetComponentInChildren<UICenterOnChild>().centeredObject = m_UIShoppingforPotions.transform.FindChild("UIGridforPotionsFionna/ItemEnergy").gameObject;
	}

	/// <summary>
	/// Switches the Finn shop to specials, centred on the knife storm item, with the specials tab
	/// collider disabled.
	/// </summary>
	public void OnClickShoppingSpecialsFinn()
	{
		currentButton = m_UIShoppingforSpecialPowersFinn;
		m_UIShoppingforSwordsFinn.gameObject.SetActive (false);
		m_UIShoppingforPotionsFinn.gameObject.SetActive(false);
		m_UIShoppingforSpecialPowersFinn.gameObject.SetActive (true);

		m_btnSpecialsFinn.collider.enabled = false;
		m_btnSwordsFinn.collider.enabled = true;
		m_btnPotionsFinn.collider.enabled = true;

		UIDraggablePanel dragUIgrid = m_UIShoppingforSpecialPowersFinn.transform.GetComponent<UIDraggablePanel>();
		dragUIgrid.ResetPosition();
		dragUIgrid.transform.localPosition = new Vector3(0f,0f,0f);
		dragUIgrid.GetComponent<UIPanel>().clipRange = new Vector4(0,0,dragUIgrid.GetComponent<UIPanel>().clipRange.z,dragUIgrid.GetComponent<UIPanel>().clipRange.w);
		dragUIgrid.GetComponentInChildren<UICenterOnChild>().centeredObject = m_UIShoppingforSpecialPowersFinn.transform.FindChild("UIGridforSpecialsFinn/ItemKnifeStorm").gameObject;
	}
	/// <summary>
	/// Fionna counterpart of OnClickShoppingSpecialsFinn.
	/// </summary>
	public void OnClickShoppingSpecials()
	{
		currentButton = m_UIShoppingforSpecialPowersFionna;
		m_UIShoppingforSwords.gameObject.SetActive (false);
		m_UIShoppingforPotions.gameObject.SetActive(false);
		m_UIShoppingforSpecialPowersFionna.gameObject.SetActive (true);

		m_btnSpecials.collider.enabled = false;
		m_btnSwords.collider.enabled = true;
		m_btnPotions.collider.enabled = true;

		UIDraggablePanel dragUIgrid = m_UIShoppingforSpecialPowersFionna.transform.GetComponent<UIDraggablePanel>();
		dragUIgrid.ResetPosition();
		dragUIgrid.transform.localPosition = new Vector3(0f,0f,0f);
		dragUIgrid.GetComponent<UIPanel>().clipRange = new Vector4(0,0,dragUIgrid.GetComponent<UIPanel>().clipRange.z,dragUIgrid.GetComponent<UIPanel>().clipRange.w);
		dragUIgrid.GetComponentInChildren<UICenterOnChild>().centeredObject = m_UIShoppingforSpecialPowersFionna.transform.FindChild("UIGridforSpecialsFionna/ItemKnifeStorm").gameObject;
	}

	public void OnClickResetGame()
	{
		ShowPanel (m_UIpanelResetPopup, true);
	}

	/// <summary>
	/// Hides the question, shows the confirmation, resets the game data through Helper and hides
	/// the confirmation half a second later.
	/// </summary>
	public void OnClickResetYes()
	{
		ShowPanel (m_UIpanelResetPopup, false);
		ShowPanel (m_UIpanelResetYesPopup, true);
		Helper.ResetGame();
		// Starting the coroutine by name requires this string to match the method name exactly.
		StartCoroutine("DisableGameReset");
	}

	IEnumerator DisableGameReset()
	{
		yield return new WaitForSeconds(0.5f);
		ShowPanel (m_UIpanelResetYesPopup, false);
	}

	IEnumerator DisableNoConnection()
	{
		yield return new WaitForSeconds(0.5f);
		ShowPanel (m_UIpanelNoConnection, false);
	}
	public void OnClickResetNo()
	{
		ShowPanel (m_UIpanelResetPopup, false);
	}

	private void ShowPanel (UIPanel panel, bool show) {
		panel.gameObject.SetActive (show);
	}
	/// <summary>
	/// Both reachable kinds, local network and carrier data, count as online and NotReachable does
	/// not; the result is cached in m_bInternetStatus and returned.
	/// </summary>
	public bool NetStatus()
	{
		if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
			m_bInternetStatus = true;
		else
			m_bInternetStatus = false;
		return m_bInternetStatus;
	}

	/// <summary>
	/// Clears the beads and restores the plain background on every item of all six shop grids, each
	/// found by name under its tab root.
	/// </summary>
	public void ResetShopping()
	{
		ResetShoppingGrid(m_UIShoppingforPotions.transform.FindChild("UIGridforPotionsFionna").gameObject);
		ResetShoppingGrid(m_UIShoppingforSpecialPowersFionna.transform.FindChild("UIGridforSpecialsFionna").gameObject);
		ResetShoppingGrid(m_UIShoppingforSwords.transform.FindChild("UIGridforSwordsFionna").gameObject);
		ResetShoppingGrid(m_UIShoppingforSpecialPowersFinn.transform.FindChild("UIGridforSpecialsFinn").gameObject);
		ResetShoppingGrid(m_UIShoppingforSwordsFinn.transform.FindChild("UIGridforSwordsFinn").gameObject);
		ResetShoppingGrid(m_UIShoppingforPotionsFinn.transform.FindChild("UIGridforPotionsFinn").gameObject);
	}
	/// <summary>
	/// Every direct child of the grid needs "PanelBeads" and "UISlicedSprite" children, since
	/// FindChild returns null otherwise and the member access throws.
	/// </summary>
	public void ResetShoppingGrid(GameObject grid)
	{
		foreach(Transform child in grid.transform)
		{
			Resetbeads(child.transform.FindChild("PanelBeads").gameObject);
			child.transform.FindChild("UISlicedSprite").GetComponent<UISprite>().enabled = true;
		}
	}

	/// <summary>
	/// Hides all three bead sprites, the display for a level of 0.
	/// </summary>
	public void Resetbeads(GameObject panelBeads)
	{
		panelBeads.transform.FindChild("UISpritebeadone").GetComponent<UISprite>().enabled = false;
		panelBeads.transform.FindChild("UISpritebeadtwo").GetComponent<UISprite>().enabled = false;
		panelBeads.transform.FindChild("UISpritebeadthree").GetComponent<UISprite>().enabled = false;
	}


	public Sprite sprite;
}
