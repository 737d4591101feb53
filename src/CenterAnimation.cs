/*
 * Keeps one shop item in a centered scroll list in step with the selection. Each frame it compares
 * itself with the menu's passed shop object and plays the selected or idle animation once per
 * change. It also shows the buy button that matches the current player's stored gems against its
 * price label. On selection it hands its transform to its CollisionDetect component and records
 * itself in a static slot that CurrentItem returns.
 */
using UnityEngine;

public class CenterAnimation : MonoBehaviour {


	/// <summary>
	/// Set once the selected animation has started, so Update does not restart it each frame while
	/// the item stays selected.
	/// </summary>
	private bool canPlayAnim = false;
	UIControllerMenu obUser;  
	/// <summary>
	/// Shared by every instance: holds whichever item last ran CurrentItemSetup, and stays null
	/// until one has.
	/// </summary>
	private static GameObject g_ptrItem;
	public UILabel m_ptrItemPrice;
	private bool canIdleAnimPlay = false;

	public CenterAnimation () {}

	void Start () {
		
		obUser = GameObject.FindObjectOfType<UIControllerMenu>();
		// Requires a UICenterOnChild on the parent; an item that is not centered starts in its
		// idle pose.
		if(transform.parent.GetComponent<UICenterOnChild>().centeredObject != transform.gameObject){
			transform.animation.Play("ShopItemAnimIdle");
			canIdleAnimPlay = false;
		}
		
		// A price of MAX means nothing more can be bought, so every buy button, for both players,
		// is hidden.
		if( m_ptrItemPrice.text == "MAX"){
			obUser.m_btnBuyInactive.SetActive(false);
			obUser.m_btnBuyActive.SetActive(false);
			
			obUser.m_btnBuyActiveFinn.SetActive(false);
			obUser.m_btnBuyInactiveFinn.SetActive(false);
		}
	}
	
	public void OnEnable(){
		
		// Only items whose name contains one of these words, in any letter case, refresh the
		// buttons and the current item as soon as they are enabled.
		if( name.ToLower().Contains("goldensword") || name.ToLower().Contains("energy") || name.ToLower().Contains("knife") )
		{
			CurrentItemSetup();
		}
		
		if(transform.parent.GetComponent<UICenterOnChild>().centeredObject != transform.gameObject){
			transform.animation.Play("ShopItemAnimIdle");
			canIdleAnimPlay = false;
		}else{
			transform.animation.Play("ShopItemsAnim");
			canPlayAnim = true;
			canIdleAnimPlay = true;
		}
	}
	
	/// <summary>
	/// Price text must be MAX or an integer, since int.Parse throws otherwise; for example 120 gems
	/// against price 100 shows the active buy button and hides the inactive one, while 80 gems does
	/// the reverse.
	/// </summary>
	public void CheckButtonCondition(){
		
		obUser = GameObject.FindObjectOfType<UIControllerMenu>();
		int currentCurrency = 0;
		
		if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna){
			currentCurrency = PlayerPrefs.GetInt("fionna_gems");

			if( m_ptrItemPrice.text == "MAX"){
				obUser.m_btnBuyInactive.SetActive(false);
				obUser.m_btnBuyActive.SetActive(false);
			}else{
				
				if(currentCurrency >= int.Parse(m_ptrItemPrice.text)){
					obUser.m_btnBuyInactive.SetActive(false);
					obUser.m_btnBuyActive.SetActive(true);
				}else if(currentCurrency < int.Parse(m_ptrItemPrice.text)){
					obUser.m_btnBuyInactive.SetActive(true);
					obUser.m_btnBuyActive.SetActive(false);
				}
			}
		}else if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Finn){

			currentCurrency = PlayerPrefs.GetInt("finn_gems");

			if( m_ptrItemPrice.text == "MAX"){
				obUser.m_btnBuyInactiveFinn.SetActive(false);
				obUser.m_btnBuyActiveFinn.SetActive(false);
			}else{
				if(currentCurrency >= int.Parse(m_ptrItemPrice.text)){
					obUser.m_btnBuyInactiveFinn.SetActive(false);
					obUser.m_btnBuyActiveFinn.SetActive(true);
				}else if(currentCurrency < int.Parse(m_ptrItemPrice.text)){
					obUser.m_btnBuyInactiveFinn.SetActive(true);
					obUser.m_btnBuyActiveFinn.SetActive(false);
				}
			}
		}
	}

	void Update () {
		CheckForCenterObject();
	}
	
	void CheckForCenterObject(){
		if(UIControllerMenu.g_passingShopObj == transform.gameObject){
			CheckButtonCondition();
			if(!canPlayAnim)
			{
				transform.animation.Play("ShopItemsAnim");
				canPlayAnim = true;
				canIdleAnimPlay = true;
				CurrentItemSetup();
			}
		}else{
			// Unselected items are forced back to three quarters scale every frame, and the idle
			// animation plays once on leaving the selection.
			transform.localScale = new Vector3(0.75f,0.75f,0.75f);
			if(canIdleAnimPlay){
				transform.animation.Play("ShopItemAnimIdle");
				canIdleAnimPlay = false;
				canPlayAnim = false;
			}
		}
	}

	/// <summary>
	/// Repeats the button check, then needs a CollisionDetect component on the same object.
	/// </summary>
	void CurrentItemSetup(){
		
		obUser = GameObject.FindObjectOfType<UIControllerMenu>();
		int currentCurrency = 0;

		if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna){
			
			currentCurrency = PlayerPrefs.GetInt("fionna_gems");
			
			if( m_ptrItemPrice.text == "MAX"){
				obUser.m_btnBuyInactive.SetActive(false);
				obUser.m_btnBuyActive.SetActive(false);
			}else{
				
				if(currentCurrency >= int.Parse(m_ptrItemPrice.text)){
					obUser.m_btnBuyInactive.SetActive(false);
					obUser.m_btnBuyActive.SetActive(true);
				}else if(currentCurrency < int.Parse(m_ptrItemPrice.text)){
					obUser.m_btnBuyInactive.SetActive(true);
					obUser.m_btnBuyActive.SetActive(false);
				}
			}
		}else if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Finn){
			currentCurrency = PlayerPrefs.GetInt("finn_gems");
			
			if( m_ptrItemPrice.text == "MAX"){
				obUser.m_btnBuyInactiveFinn.SetActive(false);
				obUser.m_btnBuyActiveFinn.SetActive(false);
			}else{
				if(currentCurrency >= int.Parse(m_ptrItemPrice.text)){
					obUser.m_btnBuyInactiveFinn.SetActive(false);
					obUser.m_btnBuyActiveFinn.SetActive(true);
				}else if(currentCurrency < int.Parse(m_ptrItemPrice.text)){
					obUser.m_btnBuyInactiveFinn.SetActive(true);
					obUser.m_btnBuyActiveFinn.SetActive(false);
				}
			}
		}
		
		CollisionDetect currentCollisionScript = transform.GetComponent<CollisionDetect>();
		currentCollisionScript.GetTranformData(transform);
		g_ptrItem = this.gameObject;
	}
	
	public static GameObject CurrentItem(){
		return g_ptrItem;
	}
}
