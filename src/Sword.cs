/*
 * Single lazily created Sword with price steps of 100 and 200 and a multiplier per sword name. For
 * example, RootSword gives 6 × 100 = 600 and 6 × 200 = 1200, the first prices in
 * SetCurrentPriceValues.
 */
using UnityEngine;

public class Sword
{
	
	public int m_iBaseprice;
	public int m_iIncrementfactor = 100;
	public int m_iIncrementfactorFinn = 200;
	public int m_iCurrentPrice;
	public int m_iMaxPrice;
	public string m_sSwordname;
	public static Sword m_ptrIsword;
	public int m_iMultiplierFactor;

	public Sword()
	{
		m_iMaxPrice = 1200;
		m_iIncrementfactor = 100;
		m_iIncrementfactorFinn = 200;
	}

	public static Sword GetSwordInstance()
	{
		if(m_ptrIsword == null)
		{
			m_ptrIsword = new Sword();
		}
		return m_ptrIsword;
	}

	public int GetSwordIncrementFactor()
	{
		return m_iIncrementfactor;
	}

	public int GetSwordIncrementFactorFinn()
	{
		return m_iIncrementfactorFinn;
	}

	/// <summary>
	/// An unknown name returns whatever multiplier was last stored, 0 on a fresh instance.
	/// </summary>
	public int GetSwordMultiplierFactor(string swordname)
	{
		switch(swordname)
		{
		case "CrystalSword":
			m_iMultiplierFactor = 9;
			break;
		case "DemonSword":
			m_iMultiplierFactor = 12;
			break;
		case "GoldenSword":
			m_iMultiplierFactor = 3;
			break;
		case "RootSword":
			m_iMultiplierFactor = 6;
			break;
		}

		return m_iMultiplierFactor;
	}
		
}
