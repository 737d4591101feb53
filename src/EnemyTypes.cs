/*
 * Enemy kinds, grouped by comments into easy, normal and hard, and the three wave difficulties.
 */
using System.Xml.Serialization;
using UnityEngine;

#region Enemy Types.
public enum EEnemyType
{
	None = -1,

	// Easy Enemies.
	Drones = 1,
	NormalDrones,
	SmallDrones,
	BigDrones,

	// Normal Enemies.
	BlueFairies,
	OrangeFairiesSmall,
	RedFairies,
	BlackFairies,

	// Hard Enemies.
	BurgerOne,
	BurgerTwo,
	ButterflyOne,
	ButterflyTwo,
	ButterflyThree,
	GreenGum,
	YellowGum,
	RedGum,
	SmallBat,
	BigBat,
	BirdOne,
	OrangeFairiesMedium,
	OrangeFairiesBig,

	/// <summary>
	/// Numbering starts at Drones = 1, so no member is 0 and Count is 22, one past OrangeFairiesBig
	/// (21).
	/// </summary>
	Count
}

public enum EEnemyWaveType
{
	EasyWave,
	NormalWave,
	HardWave
}
#endregion Enemy Types.
