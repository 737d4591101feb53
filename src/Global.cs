/*
 * Static game state any script can read or write: weapon and power values, mode flags, player
 * energy starting at its maximum of 100, and the last enemy hit.
 */
using UnityEngine;

public class Global 
{
    public static int Weapon;
    public static int WeaponPower;
    public static int WeaponPowerNormal = 1;
    public static int PlayerEnergy = 100;
    public static int EnergyMax = 100;
    public static int tempEnergy;
    public static int SpecialWeaponTime;
    public static int AdditionalWeaponTime;
    public static bool LordPower;
    public static bool VampirePower;
    public static bool SpecialPower;
    public static bool IsInverted;
    public static bool IsPlayerFalled;
    public static bool IsPowerCollected;

    public static int EnemyHitted;
	public static GameObject EnemyHittedGameobject;

	/// <summary>
	/// These three start at -1, a value distinct from index 0.
	/// </summary>
	public static int New_Sword = -1;
	public static int New_Potion = -1;
	public static int New_Special = -1;

}
