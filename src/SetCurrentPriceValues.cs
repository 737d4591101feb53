/*
 * Drives a shop item's price display. Each time the item is enabled, it picks Fionna or Finn from
 * an ancestor's name. It then fills three level prices and a PlayerPrefs key from the item's own
 * object name, and reads the saved level under that key. The level sets the price shown and how
 * many bead sprites are on, and decides whether the orange background replaces the plain one.
 */
using UnityEngine;

public class SetCurrentPriceValues : MonoBehaviour
{
	/// <summary>
	/// Prices for levels one, two and three. They are reassigned from the name tables on every
	/// enable, so Inspector values are replaced for any listed item name.
	/// </summary>
	public int m_iPriceOne;
	public int m_iPriceTwo;
	public int m_iPriceThree;
	/// <summary>
	/// Pieces of the PlayerPrefs key, built in the same scheme as Helper.GetPowerLevel: mode
	/// prefix, category, id.
	/// </summary>
	string m_strPowerName;
	string m_strCatg;
	string m_strMode;
	string m_strId;


	void Start()
	{

	}

	/// <summary>
	/// Rebuilds the display from saved data every time the object becomes active, not just once.
	/// </summary>
	void OnEnable()
	{
		SetPurchaseState();
	}


	void SetPurchaseState()
	{

		// The character is decided by the object four levels up the hierarchy; any name without
		// "fionna" is treated as Finn.
		if(transform.parent.parent.parent.parent.name.ToLower().Contains("fionna"))
		{
			PriceSetUpforFionna();
			CheckPowerTypeForFionna();
		}
		else
		{
			PriceSetUpforFinn();
			CheckPowerTypeForFinn();
		}

		// The Fionna path never sets m_strMode, and C# concatenation treats null as empty. So
		// ItemCrystalSword gives key "sw_2" for Fionna and "finn_sw_2" for Finn. A saved level
		// outside 0–3 matches no branch and leaves the display unchanged.
		if(PlayerPrefs.GetInt(m_strMode+m_strCatg+m_strId) == 0)
		{
			// Level 0 shows only the first price; beads and background sprites keep their current
			// state.
			transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text = m_iPriceOne.ToString();
		}
		else if(PlayerPrefs.GetInt(m_strMode+m_strCatg+m_strId) == 1)
		{
			// Each higher level enables one more bead and shows the next price; nothing in this
			// method turns beads off.
			transform.Find("PanelBeads/UISpritebeadone").GetComponent<UISprite>().enabled = true;
			transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text = m_iPriceTwo.ToString();
			transform.FindChild("UISlicedSprite").GetComponent<UISprite>().enabled = false;
			transform.FindChild("UISlicedSpriteOrange").GetComponent<UISprite>().enabled = true;

		}
		else if(PlayerPrefs.GetInt(m_strMode+m_strCatg+m_strId) == 2)
		{
			transform.Find("PanelBeads/UISpritebeadone").GetComponent<UISprite>().enabled = true;
			transform.Find("PanelBeads/UISpritebeadtwo").GetComponent<UISprite>().enabled = true;
			transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text = m_iPriceThree.ToString();
			transform.FindChild("UISlicedSprite").GetComponent<UISprite>().enabled = false;
			transform.FindChild("UISlicedSpriteOrange").GetComponent<UISprite>().enabled = true;

		}
		else if(PlayerPrefs.GetInt(m_strMode+m_strCatg+m_strId) == 3)
		{
			transform.Find("PanelBeads/UISpritebeadone").GetComponent<UISprite>().enabled = true;
			transform.Find("PanelBeads/UISpritebeadtwo").GetComponent<UISprite>().enabled = true;
			transform.Find("PanelBeads/UISpritebeadthree").GetComponent<UISprite>().enabled = true;
			// Level 3 is the last: all three beads are on and the label reads MAX instead of a
			// number.
			transform.FindChild("UILabelCurrentPrice").GetComponent<UILabel>().text = "MAX";
			transform.FindChild("UISlicedSprite").GetComponent<UISprite>().enabled = false;
			transform.FindChild("UISlicedSpriteOrange").GetComponent<UISprite>().enabled = true;
		}
	}

	void AssignLevel()
	{

	}

	/// <summary>
	/// Finn's names for the top two specials, ItemLord and ItemMarc, differ from Fionna's but map
	/// to the same ids 4 and 3. A name in neither list leaves m_strCatg and m_strId as they were,
	/// null at first.
	/// </summary>
	void CheckPowerTypeForFinn()
	{
		m_strMode = "finn_";
		switch(transform.name)
		{
		case "ItemCrystalSword":
			m_strCatg = "sw_";
			m_strId = "2";
			break;
		case "ItemDemonSword":
			m_strCatg = "sw_";
			m_strId = "3";
			break;
		case "ItemGoldenSword":
			m_strCatg = "sw_";
			m_strId = "0";
			break;
		case "ItemRootSword":
			m_strCatg = "sw_";
			m_strId = "1";
			break;
			
		case "ItemEnergy":
			m_strCatg = "po_";
			m_strId = "0";
			break;
		case "ItemFlight":	
			m_strCatg = "po_";
			m_strId = "1";
			break;
		case "ItemFlight2":	
			m_strCatg = "po_";
			m_strId = "3";
			break;
		case "ItemFreeze":	
			m_strCatg = "po_";
			m_strId = "2";
			break;
		case "ItemFlight3":	
			m_strCatg = "po_";
			m_strId = "4";
			break;
		case "ItemFireballs":
			m_strCatg = "spl_";
			m_strId = "1";
			break;
		case "ItemKnifeStorm":
			m_strCatg = "spl_";
			m_strId = "0";
			break;
		case "ItemLord":
			m_strCatg = "spl_";
			m_strId = "4";
			break;
		case "ItemMarc":
			m_strCatg = "spl_";
			m_strId = "3";
			break;
		case "ItemNeptr":
			m_strCatg = "spl_";
			m_strId = "2";
			break;
		}
	}

	/// <summary>
	/// Same ids as the Finn table; m_strMode is left untouched, so the key has no prefix.
	/// </summary>
	void CheckPowerTypeForFionna()
	{
		switch(transform.name)
		{
		case "ItemCrystalSword":
			m_strCatg = "sw_";
			m_strId = "2";
			break;
		case "ItemDemonSword":
			m_strCatg = "sw_";
			m_strId = "3";
			break;
		case "ItemGoldenSword":
			m_strCatg = "sw_";
			m_strId = "0";
			break;
		case "ItemRootSword":
			m_strCatg = "sw_";
			m_strId = "1";
			break;

		case "ItemEnergy":
			m_strCatg = "po_";
			m_strId = "0";
			break;
		case "ItemFlight":	
			m_strCatg = "po_";
			m_strId = "1";
			break;
		case "ItemFlight2":	
			m_strCatg = "po_";
			m_strId = "3";
			break;
		case "ItemFreeze":	
			m_strCatg = "po_";
			m_strId = "2";
			break;
		case "ItemFlight3":	
			m_strCatg = "po_";
			m_strId = "4";
			break;
		case "ItemFireballs":
			m_strCatg = "spl_";
			m_strId = "1";
			break;
		case "ItemKnifeStorm":
			m_strCatg = "spl_";
			m_strId = "0";
			break;
		case "ItemLordMonocromicorn":
			m_strCatg = "spl_";
			m_strId = "4";
			break;
		case "ItemMarsh":
			m_strCatg = "spl_";
			m_strId = "3";
			break;
		case "ItemNeptr":
			m_strCatg = "spl_";
			m_strId = "2";
			break;

		}
	}

	/// <summary>
	/// Finn prices rise by 200 per level, e.g. ItemCrystalSword 1800, 2000, 2200. The first price
	/// equals Sword's multiplier 9 times the Finn step of 200.
	/// </summary>
	void PriceSetUpforFinn()
	{
		switch(transform.name)
		{
		case "ItemCrystalSword":
			m_iPriceOne = 1800;
			m_iPriceTwo = 2000;
			m_iPriceThree =  2200;
			break;
		case "ItemDemonSword":
			m_iPriceOne = 2400;
			m_iPriceTwo = 2600;
			m_iPriceThree =  2800;
			break;
		case "ItemGoldenSword":
			m_iPriceOne = 600;
			m_iPriceTwo = 800;
			m_iPriceThree =  1000;
			break;
		case "ItemRootSword":
			m_iPriceOne = 1200;
			m_iPriceTwo = 1400;
			m_iPriceThree =  1600;
			break;
			
		case "ItemEnergy":
			m_iPriceOne = 400;
			m_iPriceTwo =600;	
			m_iPriceThree = 800;
			break;
		case "ItemFlight":	
			m_iPriceOne = 600;
			m_iPriceTwo =800;	
			m_iPriceThree = 1000;
			break;
		case "ItemFlight2":	
			m_iPriceOne = 1000;
			m_iPriceTwo =1200;	
			m_iPriceThree = 1400;
			break;
		case "ItemFreeze":	
			m_iPriceOne = 800;
			m_iPriceTwo =1000;	
			m_iPriceThree = 1200;
			break;
		case "ItemFlight3":	
			m_iPriceOne = 1200;
			m_iPriceTwo =1400;	
			m_iPriceThree = 1600;
			break;
		case "ItemFireballs":
			m_iPriceOne = 3000;
			m_iPriceTwo = 3200;
			m_iPriceThree = 3400;
			break;
		case "ItemKnifeStorm":
			m_iPriceOne = 2000;
			m_iPriceTwo = 2200;
			m_iPriceThree = 2400;
			break;
		case "ItemLord":
			m_iPriceOne = 6000;
			m_iPriceTwo = 6200;
			m_iPriceThree = 6400;
			break;
		case "ItemMarc":
			m_iPriceOne = 5000;
			m_iPriceTwo = 5200;
			m_iPriceThree = 5400;
			break;
		case "ItemNeptr":
			m_iPriceOne = 4000;
			m_iPriceTwo = 4200;
			m_iPriceThree = 4400;
			break;
		}
	}

	/// <summary>
	/// Fionna prices rise by 100 per level, e.g. ItemGoldenSword 300, 400, 500, exactly half of
	/// Finn's for every shared item.
	/// </summary>
	void PriceSetUpforFionna()
	{
		switch(transform.name)
		{
		case "ItemCrystalSword":
			m_iPriceOne = 900;
			m_iPriceTwo = 1000;
			m_iPriceThree =  1100;
			break;
		case "ItemDemonSword":
			m_iPriceOne = 1200;
			m_iPriceTwo = 1300;
			m_iPriceThree =  1400;
			break;
		case "ItemGoldenSword":
			m_iPriceOne = 300;
			m_iPriceTwo = 400;
			m_iPriceThree =  500;
			break;
		case "ItemRootSword":
			m_iPriceOne = 600;
			m_iPriceTwo = 700;
			m_iPriceThree =  800;
			break;

		case "ItemEnergy":
			m_iPriceOne = 200;
			m_iPriceTwo =300;	
			m_iPriceThree = 400;
			break;
		case "ItemFlight":	
			m_iPriceOne = 300;
			m_iPriceTwo =400;	
			m_iPriceThree = 500;
			break;
		case "ItemFlight2":	
			m_iPriceOne = 500;
			m_iPriceTwo =600;	
			m_iPriceThree = 700;
			break;
		case "ItemFreeze":	
			m_iPriceOne = 400;
			m_iPriceTwo =500;	
			m_iPriceThree = 600;
			break;
		case "ItemFlight3":	
			m_iPriceOne = 600;
			m_iPriceTwo =700;	
			m_iPriceThree = 800;
			break;
		case "ItemFireballs":
			m_iPriceOne = 1500;
			m_iPriceTwo = 1600;
			m_iPriceThree = 1700;
			break;
		case "ItemKnifeStorm":
			m_iPriceOne = 1000;
			m_iPriceTwo = 1100;
			m_iPriceThree = 1200;
			break;
		case "ItemLordMonocromicorn":
			m_iPriceOne = 3000;
			m_iPriceTwo = 3100;
			m_iPriceThree = 3200;
			break;
		case "ItemMarsh":
			m_iPriceOne = 2500;
			m_iPriceTwo = 2600;
			m_iPriceThree = 2700;
			break;
		case "ItemNeptr":
			m_iPriceOne = 2000;
			m_iPriceTwo = 2100;
			m_iPriceThree = 2200;
			break;
		}
	}

}
