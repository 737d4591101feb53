using UnityEngine;

/// <summary>
/// Shared store links, legal page addresses and gameplay tuning values.
/// </summary>
public class Const : MonoBehaviour 
{
	
	#region Static Variables
	
	/// <summary>
	/// URL for "More Games".
	/// </summary>
	public static string 	m_smoreCNurl		= "https://play.google.com/store/apps/developer?id=Example+Studio";
	
	/// <summary>
	/// URL for "Rate Game".
	/// </summary>
	public static string 	m_srateGameurl		= "market://details?id=com.example.fionnafights";
	
	/// <summary>
	/// URL For "Privacy policy".
	/// </summary>
	public static string 	m_sprivacyurl		= "http://www.publisher.example/mobileapp/cnvid_privacy.html";
	
	/// <summary>
	/// URL For "Terms of Use".
	/// </summary>
	public static string 	m_stermsofUse		= "http://www.publisher.example/mobileapp/cnvid_tos.html";
	
	#endregion
	
	#region Constant Declarations
	// Background Scroll Speed
	public const float  BACKGROUND_SCROLLSPEED_PLAYERRIDING			= 130.0f;
	/// <summary>
	/// The background scrolls faster during an attack than while riding, and slower after an
	/// attack.
	/// </summary>
	public const float  BACKGROUND_SCROLLSPEED_PLAYERATTACK			= 350.0f;
	public const float  BACKGROUND_SCROLLSPEED_PLAYERAFTERATTACK	= 75.0f;
	
	// Player Move Speed
	public const float 	PLAYER_MOVESPEED						= 30.0f;

	// Player Falling Speed in Game Over State
	public const float 	PLAYER_FALLSPEED						= 600.0f;
	
	// Player Idle State
	public const float 	PLAYER_RIDE_MOVESPEED					= 2.0f;
	/// <summary>
	/// These values set how the player drifts after an attack ends.
	/// </summary>
	public const float 	PLAYER_AFTERATTACK_MOVESPEED			= 5.0f;
	public const float 	PLAYER_AFTERATTACK_MIN_XVALUE			= 0.1f;
	public const float 	PLAYER_AFTERATTACK_MIN_YVALUE			= 0.0f;
	public const float 	PLAYER_AFTERATTACK_DRIFT_Y				= 50.0f;
	public const float 	PLAYER_AFTERATTACK_Y_PADDING			= 2500.0f;
	
	// Player PowerUp
	public const int 	PLAYER_POWERUP_FLYTIME					= 2000;
	public const int 	PLAYER_POWERUP_GROWTHTIME				= 2000;
	
	// Power Up Enemies Freeze Time
	public const int	POWERUP_ENEMIES_FREEZETIME				= 900;
	
	// Power Up Additional Time
	public const int	POWERUP_ADDITIONAL_TIME					= 300;
	
	// Power Out Of Screen Margin X
	public const float 	POWER_OUT_OF_SCREEN_MARGIN_X				= -0.1f;
	
	// PowerUp-Lord MonoChromicon Move speed
	public const float 	POWERUP_LORD_MONOCHROMICON				= 150.0f;
	
	//LEE Power Up
	public const float 	LEE_IN_SPEED							= 1200.0f;
	
	// Roblin Power Up
	public const float 	VAMPIRE_MOVE_SPEED						= 38.0f;
	
	// Next Generation Wait Time
	public const float 	ENEMY_NEXT_GENERATION_MAX_TIME			= 0.1f;
	
	// Max Enemy that can sub-sist ON Screen at particular time
	public const int	MAX_ENEMY_ONSCREEN						= 12;
	
	// Enemy To Enemy Generation Gap
	public const float 	ENEMY_TO_ENEMY_GENERATION_GAP			= 100.0f;

	// Enemy To Enemy Attack Generation Gap
	public const float 	ENEMY_TO_ENEMY_ATTACK_GENERATION_GAP	= 150.0f;
	
	// Minimum Enemy to Generate one particular type of enemy...
	public const int 	MIN_ENEMY_TYPE_GENERATION_COUNT			= 6;
	
	// Maximum Enemy to Generate one particular type of enemy...
	public const int 	MAX_ENEMY_TYPE_GENERATION_COUNT			= 12;
	
	// Enemy Idle State
	public const float 	ENEMY_DEFAULT_IDLE_X_RANGE				= 1.6f;
	public const float 	ENEMY_DEFAULT_IDLE_X_SPEED				= 0.12f;
	
	public const float 	ENEMY_DEFAULT_IDLE_Y_RANGE				= 1.6f;
	public const float 	ENEMY_DEFAULT_IDLE_Y_SPEED				= 0.12f;
	
	// Enemy Bump State
	public const float 	ENEMY_DEFAULT_BUMP_X_RANGE				= 0.8f;
	public const float 	ENEMY_DEFAULT_BUMP_ROTATION				= 20.0f;
	
	// Generation Y
	public const float 	ENEMY_DEFAULT_YMIN						= 0.2f;
	public const float 	ENEMY_DEFAULT_YMAX						= 0.85f;

	public const float 	ENEMY_OUT_OF_SCREEN_MARGIN_X			= -0.1f;	
	
	public const float	ENEMY_GENERATION_Y_PERCENTAGE			= 0.8f;
	
	// Green gum...
	public const float 	ENEMY_GREENGUM_IDLE_Y_RANGE				= 0.5f;
	public const float 	ENEMY_GREENGUM_IDLE_Y_SPEED				= 0.1f;
	
	// Yellow gum...
	public const float 	ENEMY_YELLOWGUM_IDLE_Y_RANGE			= 0.5f;
	public const float 	ENEMY_YELLOWGUM_IDLE_Y_SPEED			= 0.1f;

	// Red gum...
	public const float 	ENEMY_REDGUM_IDLE_Y_RANGE				= 1.6f;
	public const float 	ENEMY_REDGUM_IDLE_Y_SPEED				= 0.32f;
	
	// Drones...
	public const float 	ENEMY_DRONES_IDLE_X_RANGE				= 16.0f;
	public const float 	ENEMY_DRONES_IDLE_X_SPEED				= 0.16f;
	
	// Big Drones...
	public const float 	ENEMY_BIGDRONES_YMIN					= 0.3f;
	public const float 	ENEMY_BIGDRONES_YMAX					= 0.7f;
	
	// Black Fairies...
	public const float 	ENEMY_BLACK_FAIRIES_START_X_OFFSET_ONE	= 0.045f;
	public const float 	ENEMY_BLACK_FAIRIES_START_Y_OFFSET_ONE	= 0.0625f;

	public const float 	ENEMY_BLACK_FAIRIES_START_X_OFFSET_TWO	= 0.0625f;
	public const float 	ENEMY_BLACK_FAIRIES_START_Y_OFFSET_TWO	= 0.0625f;

	public const float 	ENEMY_BLACK_FAIRIES_DEFAULT_MOVESPEED	= 15.0f;
	public const int 	ENEMY_BLACK_FAIRIES_DEFAULT_DELAYCOUNT	= 150;

	public const float 	ENEMY_BLACK_FAIRIES_MOVE_X_OFFSET		= 0.167f;
	public const float 	ENEMY_BLACK_FAIRIES_MOVE_Y_DIVISIBLE	= 7.0f;
	
	/// <summary>
	/// With a minimum of 120 and a variable part of 30, the delay would fall between 120 and 150,
	/// matching the default of 150.
	/// </summary>
	public const int 	ENEMY_BLACK_FAIRIES_MIN_DELAYCOUNT		= 120;
	public const int 	ENEMY_BLACK_FAIRIES_VARIABLE_DELAYCOUNT	= 30;
	
	public const float 	ENEMY_BLACK_FAIRIES_DEST_POS_PERCENTAGE	= 0.4f;

	// Enemy base speeds
	public const float 	ENEMY_BASE_SPEED_PLAYERRIDING			= 70.0f;
	public const float 	ENEMY_BASE_SPEED_PLAYERIDLE				= 50.0f;
	public const float 	ENEMY_BASE_SPEED_PLAYERATTACK			= 30.0f;
	public const float 	ENEMY_BASE_SPEED_PLAYERFALLING			= 0.0f;
	
	public const float 	ROOT_OBJECT_X_SPEED_PLAYERRIDING		= 300.0f;
	public const float 	ROOT_OBJECT_X_SPEED_PLAYERIDLE		= 0.0f;
	public const float 	ROOT_OBJECT_X_SPEED_PLAYERATTACK		= 10.0f;
	public const float 	ROOT_OBJECT_X_SPEED_PLAYERFALLING		= 0.0f;

	public const float 	BONUS_X_SPEED							= 55.0f;
	
	#endregion
	
	#region Layers
	/// <summary>
	/// Layer names must match the layers defined in the project, or lookups by name find nothing.
	/// </summary>
	public const string LAYER_ENEMY							= "Enemies";
	public const string LAYER_RIDE							= "Ride";
	public const string LAYER_PLAYER						= "Player";
	public const string LAYER_SHIELD						= "Shield";
	public const string LAYER_KNIFE							= "Knife";
	public const string LAYER_MISSILE						= "Missile";
	public const string LAYER_FIREBALL						= "FireBall";
	public const string LAYER_VAMPIRE						= "Vampire";
	
	public const string LAYER_CRYSTAL						= "Crystal";
	public const string LAYER_DEMON							= "Demon";
	public const string LAYER_ROOT							= "Root";
	
	public const string LAYER_GOLDEN						= "Golden";
	
	public const string LAYER_LORD_POWER					= "LordPower";
	
	#endregion
	
	#region Enemy Destructions
	// Points to be removed from enemy hit point...
	public const int 	DESTRUCTION_KNIFE					= 1;
	public const int 	DESTRUCTION_MISSILE					= 5;
	public const int 	DESTRUCTION_FIREBALL				= 5;
	public const int 	DESTRUCTION_VAMPIRE					= 5;
	public const int 	DESTRUCTION_LORD					= 5;
	public const int 	DESTRUCTION_GOLDEN					= 1;
	public const int 	DESTRUCTION_ROOT					= 1;
	public const int 	DESTRUCTION_CRYSTAL					= 1;
	public const int 	DESTRUCTION_DEMON					= 1;
	#endregion
	
	#region UI Constants
	/// <summary>
	/// Transparency of the energy bar.
	/// </summary>
	public const float	ENERGY_BAR_ALPHA					= 0.2f;
	#endregion
	
}
