/*
 * Enums for powerup categories, the fourteen powerup kinds and a powerup's life cycle states.
 */
using UnityEngine;
using System.Xml.Serialization;

public enum EPowerCategory
{
	/// <summary>
	/// None is 0 here, not -1, so Count is 4.
	/// </summary>
	None,
	Swords,
	Potions,
	Specials,

	Count
};

public enum EPowerupType
{
    None = -1,

	GoldenSword,
	RootSword,
	CrystalSword,
	DemonSword,

	Energy,
	Flight,
	Freeze,
	Shield,
	Growth,

	KnifeStorm,
	Fireballs,
	Neptr,
	MarshallLee,
	LordMonochromicorn,

    /// <summary>
    /// Count is 14, one past LordMonochromicorn (13).
    /// </summary>
    Count
};
public enum EPowerupState
{
    None = -1,

    Spwan,
    Roaming,
    Collected,
	LifeOver,

    OutOfScreen,

    Count
};
