/*
 * Static helpers for screen-to-world mapping, touch filtering and each character's saved progress.
 * Power levels are PlayerPrefs integers keyed by an optional "finn_" prefix, a category prefix and
 * an id. Points and gems use one key per character. ResetGame zeroes every key it knows, writes
 * starting price strings, has the menu UI reset its shop, then saves. Most methods read
 * Main.m_eCurrentSelectedPlayerType, so results depend on the character selected at call time.
 */
using UnityEngine;

public class Helper
{
    /// <summary>
    /// Holds the key built by the latest GetPowerLevel or SetPowerLevel call; each call overwrites
    /// it.
    /// </summary>
    public static string itemKey;

    public static Vector3 GetWorldPosForScreenPoint(Vector3 screenPos)
    {
        // ScreenToWorldPoint takes z as the distance from the camera. For a camera looking along
        // +z at z -10, input z 0 becomes distance 10 and lands on the world plane z 0.
        Vector3 newScreenPos = new Vector3(screenPos.x, screenPos.y, screenPos.z - Camera.main.transform.position.z);
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(newScreenPos);
        return worldPos;
    }

    public static bool IsObjectOnScreen(Vector3 worldPos)
    {

        Vector3 updatedPosX = GetWorldPosForScreenPoint(new Vector3(Screen.width, 0, 0));
        Vector3 DefaultPosition = GetWorldPosForScreenPoint(new Vector3(0, 0, 0));
        // Only x is tested, against the world x of the screen's left and right edges. A point
        // exactly on an edge counts as off screen, and y is ignored.
        if (worldPos.x >= updatedPosX.x || worldPos.x <= DefaultPosition.x)
        {
            return false;
        }
        return true;
    }

    public static bool IsTouchInRestrictedArea(Vector2 touchPos)
    {
        bool blockInput = false;

        // Unity screen y grows upward, so this blocks the top-right corner: on 1280×720 a touch is
        // blocked when x > 1216 and y > 662.4.
        if (touchPos.x > Screen.width * 0.95f && touchPos.y > Screen.height * 0.92f)
        {
            blockInput = true;
        }
        return blockInput;
    }

    public static int GetPowerLevel(EPowerCategory category, int id)
    {
		string mode = string.Empty;
		// Any type other than Finn gets no prefix, so Fionna keys look like "sw_2" and Finn keys
		// like "finn_sw_2".
		if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Finn)
		{
			mode = "finn_";
		}
        string catg = string.Empty;
        switch (category)
        {
            case EPowerCategory.Swords:
                catg = "sw_";
                break;
            case EPowerCategory.Potions:
                catg = "po_";
                break;
            case EPowerCategory.Specials:
                catg = "spl_";
                break;
        }

		// A category outside the three cases leaves catg empty, giving keys such as "finn_2".
		itemKey = mode+catg + id;

		// PlayerPrefs.GetInt returns 0 for a missing key, so an item never bought reads as level
		// 0.
		int highScore = PlayerPrefs.GetInt(itemKey);

        return highScore;
    }

    public static void SetPowerLevel(EPowerCategory category, int id, int powerLevel)
    {
		string mode = string.Empty;
		if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Finn)
		{
			mode = "finn_";
		}
		string catg = string.Empty;
		switch (category)
		{
		case EPowerCategory.Swords:
			catg = "sw_";
			break;
		case EPowerCategory.Potions:
			catg = "po_";
			break;
		case EPowerCategory.Specials:
			catg = "spl_";
			break;
		}

		itemKey = mode+catg + id;

        // Same key scheme as GetPowerLevel; nothing here calls PlayerPrefs.Save.
        PlayerPrefs.SetInt(itemKey, powerLevel);
    }

    public static int GetPoints()
    {
        int score = 0;
        // This test is for Fionna, so any non-Fionna type shares the Finn points key, while
        // power-level keys test for Finn instead.
        if (Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna)
        {
            score = PlayerPrefs.GetInt("fionna_points", 0);
        }
        else
        {
            score = PlayerPrefs.GetInt("finn_points", 0);
        }
        return score;
    }

    public static void SetPoints(int highScore)
    {
        if (Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna)
        {
            PlayerPrefs.SetInt("fionna_points", highScore);
        }
        else
        {
            PlayerPrefs.SetInt("finn_points", highScore);
        }
    }

    public static int GetGems()
    {
        int score = 0;
        if (Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna)
        {
            score = PlayerPrefs.GetInt("fionna_gems", 0);
        }
        else
        {
            score = PlayerPrefs.GetInt("finn_gems", 0);
        }
        return score;
    }

    public static void SetGems(int gemsCount)
    {
        if (Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna)
        {
            PlayerPrefs.SetInt("fionna_gems", gemsCount);
        }
        else
        {
            PlayerPrefs.SetInt("finn_gems", gemsCount);
        }
    }
    public static void ResetGame()
    {

        // Zeroes ids 0–3 for swords and 0–4 for potions and specials under both prefixes, the ids
        // SetCurrentPriceValues maps item names to.
        PlayerPrefs.SetInt("sw_0", 0);
        PlayerPrefs.SetInt("sw_1", 0);
        PlayerPrefs.SetInt("sw_2", 0);
        PlayerPrefs.SetInt("sw_3", 0);

        PlayerPrefs.SetInt("finn_sw_0", 0);
        PlayerPrefs.SetInt("finn_sw_1", 0);
        PlayerPrefs.SetInt("finn_sw_2", 0);
        PlayerPrefs.SetInt("finn_sw_3", 0);

        PlayerPrefs.SetInt("po_0", 0);
        PlayerPrefs.SetInt("po_1", 0);
        PlayerPrefs.SetInt("po_2", 0);
		PlayerPrefs.SetInt("po_3", 0);
		PlayerPrefs.SetInt("po_4", 0);

		PlayerPrefs.SetInt("finn_po_0", 0);
		PlayerPrefs.SetInt("finn_po_1", 0);
		PlayerPrefs.SetInt("finn_po_2", 0);
		PlayerPrefs.SetInt("finn_po_3", 0);
		PlayerPrefs.SetInt("finn_po_4", 0);

        PlayerPrefs.SetInt("spl_0", 0);
        PlayerPrefs.SetInt("spl_1", 0);
        PlayerPrefs.SetInt("spl_2", 0);
        PlayerPrefs.SetInt("spl_3", 0);
        PlayerPrefs.SetInt("spl_4", 0);

		PlayerPrefs.SetInt("finn_spl_0", 0);
		PlayerPrefs.SetInt("finn_spl_1", 0);
		PlayerPrefs.SetInt("finn_spl_2", 0);
		PlayerPrefs.SetInt("finn_spl_3", 0);
		PlayerPrefs.SetInt("finn_spl_4", 0);

        PlayerPrefs.SetInt("fionna_gems", 0);
        PlayerPrefs.SetInt("fionna_points", 0);

        PlayerPrefs.SetInt("finn_gems", 0);
        PlayerPrefs.SetInt("finn_points", 0);

		PlayerPrefs.SetInt("FionnaHighScore", 0);
		PlayerPrefs.SetInt("FinnHighScore", 0);
		
        // Clears the in-memory best score as well as the saved high-score keys.
        HUDController.m_iBestScore = 0;

        // Prices are stored as strings equal to each item's first-level price; Finn's are double
        // Fionna's for every shared item.
        PlayerPrefs.SetString("CrystalSwordfionna", "900");
        PlayerPrefs.SetString("DemonSwordfionna", "1200");
        PlayerPrefs.SetString("GoldenSwordfionna", "300");
        PlayerPrefs.SetString("RootSwordfionna", "600");

        PlayerPrefs.SetString("CrystalSwordfinn", "1800");
        PlayerPrefs.SetString("DemonSwordfinn", "2400");
        PlayerPrefs.SetString("GoldenSwordfinn", "600");
        PlayerPrefs.SetString("RootSwordfinn", "1200");

        PlayerPrefs.SetString("Energyfionna", "200");
        PlayerPrefs.SetString("Flightfionna", "300");
        PlayerPrefs.SetString("Flight2fionna", "500");
        PlayerPrefs.SetString("Freezefionna", "400");
        PlayerPrefs.SetString("Flight3fionna", "600");

        PlayerPrefs.SetString("Energyfinn", "400");
        PlayerPrefs.SetString("Flightfinn", "600");
        PlayerPrefs.SetString("Flight2finn", "1000");
        PlayerPrefs.SetString("Freezefinn", "800");
        PlayerPrefs.SetString("Flight3finn", "1200");

        PlayerPrefs.SetString("Fireballsfionna", "1500");
        PlayerPrefs.SetString("KnifeStormfionna", "1000");
        PlayerPrefs.SetString("LordMonocromicornfionna", "3000");
        PlayerPrefs.SetString("Neptrfionna", "2000");
        PlayerPrefs.SetString("Marshfionna", "2500");

        PlayerPrefs.SetString("Fireballsfinn", "3000");
        PlayerPrefs.SetString("Marcelinefinn", "5000");
        PlayerPrefs.SetString("LordRainicornfinn", "6000");
        PlayerPrefs.SetString("KnifeStormfinn", "2000");
        PlayerPrefs.SetString("Neptrfinn", "4000");

		// Needs an object named "UI" carrying UIControllerMenu; if Find returns null this call
		// throws and Save below is never reached.
		GameObject.Find("UI").GetComponent<UIControllerMenu>().ResetShopping();

		PlayerPrefs.Save();

    }
}
