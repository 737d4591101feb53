/*
 * Lazily created single Potion holding price steps and a multiplier per potion name. The
 * multiplier times 100, or 200 for Finn, matches the first price in SetCurrentPriceValues, e.g.
 * Freeze 4 gives 400 and 800.
 */
using UnityEngine;

public class Potion
{
	public int m_iBaseprice;
	public int m_iIncrementfactor;
	public int m_iIncrementfactorFinn;
	public int m_iCurrentPrice;
	public int m_iMaxPrice;
	public string m_sPotionname;
	public static Potion m_ptrIpotion;
	public int m_iMultiplierFactor;

	public Potion()
	{
		m_iIncrementfactor = 100;
		m_iMaxPrice = 1200;
		m_iIncrementfactorFinn = 200;
	}

	public static Potion GetPotionInstance()
	{
		if(m_ptrIpotion == null)
		{
			m_ptrIpotion = new Potion();
		}
		return m_ptrIpotion;
	}

	public int GetPotionIncrementFactor()
	{
		return m_iIncrementfactor;
	}

	public int GetPotionIncrementFactorFinn()
	{
		return m_iIncrementfactorFinn;
	}	

	/// <summary>
	/// An unknown name leaves the field as it was, so the last matched multiplier, or 0 before any
	/// match, is returned.
	/// </summary>
	public int GetPotionMultiplierFactor(string potionname)
	{
		switch(potionname)
		{
		case "Energy":
			m_iMultiplierFactor = 2;
			break;
		case "Flight":
			m_iMultiplierFactor = 3;
			break;
		case "Freeze":
			m_iMultiplierFactor = 4;
			break;
		case "Flight3":
			m_iMultiplierFactor = 6;
			break;
		case "Flight2":
			m_iMultiplierFactor = 5;
			break;

		}

		return m_iMultiplierFactor;
	}
}
