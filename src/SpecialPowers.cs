/*
 * Shared special-power pricing data: price steps and a multiplier per power name, with one
 * instance created on first request. The multiplier times 100, or 200 for Finn, matches the first
 * prices in SetCurrentPriceValues, e.g. Neptr 20 gives 2000 and 4000.
 */
using UnityEngine;

public class SpecialPowers:MonoBehaviour
{
	public int m_iBaseprice;
	public int m_iIncrementfactor;
	public int m_iIncrementfactorFinn;
	public int m_iCurrentPrice;
	public int m_iMaxPrice;
	public string m_sSpecialPowername;
	public static SpecialPowers m_ptrIspecialpower;
	public int m_iMultiplierFactor;

	public SpecialPowers()
	{
		m_iIncrementfactor = 100;
		m_iMaxPrice = 1200;
		m_iIncrementfactorFinn = 200;
	}

	public static SpecialPowers GetSpecialPowerInstance()
	{
		// Made with new, the instance has no engine object and compares equal to null, so the
		// reference itself is tested.
		if((object)m_ptrIspecialpower == null )
		{
			m_ptrIspecialpower = new SpecialPowers();
		}
		return m_ptrIspecialpower;
	}

	public int GetSpecialPowerIncrementFactor()
	{
		return m_iIncrementfactor;
	}

	public int GetSpecialPowerIncrementFactorFinn()
	{
		return m_iIncrementfactorFinn;
	}

	public int GetSpecialPowerMultiplierFactor(string powername)
	{
		switch(powername)
		{
		case "Fireballs":
			m_iMultiplierFactor = 15;
			break;
		case "KnifeStorm":
			m_iMultiplierFactor = 10;
			break;
		// Fionna's and Finn's names for the same slot share one value. An unknown name returns the
		// previous multiplier unchanged.
		case "LordMonocromicorn":
		case "Lord":
			m_iMultiplierFactor = 30;
			break;
		case "Marsh":
		case "Marc":
			m_iMultiplierFactor = 25;
			break;
		case "Neptr":
			m_iMultiplierFactor = 20;
			break;

			
		}

		
		
		return m_iMultiplierFactor;
	}
}
