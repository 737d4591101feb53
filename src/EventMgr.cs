//======================================================
//  Section 1.0. Touch Enums.
//======================================================
enum SwipeDirection
{
    /// <summary>
    /// -1 has every bit set, so a bitwise test matches it against every direction. Check it with ==
    /// first.
    /// </summary>
    SWIPE_INVALID = -1,

    /// <summary>
    /// Single directions are separate bits. Diagonals OR two of them, so test them with &amp;
    /// rather than ==.
    /// </summary>
    SWIPE_LEFT    = (1 << 0),
    SWIPE_RIGHT   = (1 << 1),
    SWIPE_TOP     = (1 << 2),
    SWIPE_BOTTOM  = (1 << 3),

    SWIPE_RIGHT_TOP    = SWIPE_RIGHT  | SWIPE_TOP,
    SWIPE_RIGHT_BOTTOM = SWIPE_RIGHT  | SWIPE_BOTTOM,

    SWIPE_LEFT_TOP     = SWIPE_LEFT   | SWIPE_TOP,
    SWIPE_LEFT_BOTTOM  = SWIPE_LEFT   | SWIPE_BOTTOM,
};

/// <summary>
/// Listed in the same order as UnityEngine.TouchPhase. Keep this order if values are cast between
/// the two.
/// </summary>
public enum TouchPhaseEnum
{
    BEGAN,              // A finger touched the screen.
    MOVED,              // A finger moved on the screen.
    STATIONARY,         // A finger is touching the screen but hasn't moved.
    ENDED,              // A finger was lifted from the screen. This is the final phase of a touch.
    CANCELED,           // The system cancelled tracking for the touch, as when (for example) the user puts the device to her face.    
}

/// <summary>
/// This struct is sent as the object data of touch events. It arrives boxed and is read back with a
/// cast to TouchItem.
/// </summary>
public struct TouchItem
{
    public UnityEngine.Vector2      position;           //touch.position;
    public UnityEngine.Vector2      deltaPosition;      //touch.deltaPosition;
    public TouchPhaseEnum           phase;              //touch.phase;
}

//======================================================
//  Section 2.0. EVENT ID enums.
//======================================================
public enum EventId
{
    /// <summary>
    /// EVENT_APPLICATION_START shares value 0 with EVENT_FIRST. Every later id is explicit and
    /// consecutive up to 48.
    /// </summary>
    EVENT_FIRST = 0,

    EVENT_APPLICATION_START             = EVENT_FIRST,
    EVENT_APPLICATION_BACKGROUND        = 1,
    EVENT_APPLIACTION_QUIT              = 2,

    EVENT_TOUCH_TAP                     = 3,        // TouchItem
    EVENT_TOUCH_SWIPE                   = 4,        // TouchItem
    EVENT_TOUCH_PINCH                   = 5,        // TouchItem
    EVENT_TOUCH_DRAG                    = 6,        // TouchItem
    EVENT_TOUCH_DOUBLE_TAP              = 7,        // TouchItem

    EVENT_TOUCH_START                   = 8,        // TouchItem
    /// <summary>
    /// Two-finger events carry one TouchItem per finger.
    /// </summary>
    EVENT_TOUCH_TWO_FINGER_START        = 9,        // TouchItem,TouchItem
    EVENT_TOUCH_TWO_FINGER_MOVING       = 10,       // TouchItem,TouchItem
    EVENT_TOUCH_MOVING                  = 11,       // TouchItem
    EVENT_TOUCH_STATIONARY              = 12,       // TouchItem
    EVENT_TOUCH_END                     = 13,       // TouchItem

    EVENT_MOUSE_LEFT                    = 14,       // None
    EVENT_MOUSE_RIGHT                   = 15,       // None
    EVENT_MOUSE_SCROLL                  = 16,       // None

    //*****************************
    // Section 2.1. Scene Events.
    //*****************************
    EVENT_START_SCENE                   = 17,       // None
    EVENT_START_GAME                    = 18,       // None
    EVENT_QUIT_GAME						= 19,       // None

	//*****************************
	// Section 2.2. Player Events.
	//*****************************
	EVENT_PLAYER_ATTACK					= 20,       // None
	EVENT_PLAYER_IDLE					= 21,       // None
	EVENT_PLAYER_FALLING				= 22,       // None
	EVENT_OUT_OF_ENERGY					= 23,		// None
	EVENT_PLAYER_PICKED_UP				= 24,		// None
	EVENT_PLAYER_RIDING					= 25,		// None
	EVENT_UPDATE_BG_SPEED				= 26,		// Int (Positive or Negative).
	EVENT_PLAYER_AFTERATTACK			= 27,		// None (Player after attack).
	EVENT_PLAYER_ENTER_COLLISION		= 28,		// None (Player collision with other objects).
	EVENT_PLAYER_EXIT_COLLISION			= 29,		// None (Player not collision with other objects).

	//*****************************
	// Section 2.3. Enemy Events.
	//*****************************
	EVENT_ENEMY_GOT_HIT					= 30,
	EVENT_ENEMY_PASSED					= 31,

	//*****************************
	// Section 2.4. HUD Events.
	//*****************************
	EVENT_UPDATE_POINTS					= 32,		// Float.
	EVENT_UPDATE_GEMS					= 33,		// Int.
	EVENT_UPDATE_ENERGY					= 34,		// Float.

	//*****************************
	// Section 2.5. Game Events.
	//*****************************
	EVENT_GAME_PAUSE					= 35,       // None.
	EVENT_RESUME						= 36,       // None.
	EVENT_RESUME_GAMEPLAY				= 37,       // None.

	//*****************************
	// Section 2.6. PowerUp Events.
	//*****************************
	EVENT_POWER_COLLECTED				= 38,		// None.
	EVENT_POWERUP_LORD_PLAYER_SHOW		= 39,		// None.
	EVENT_POWERUP_LORD_PLAYER_HIDE		= 40,		// None.

	//*****************************
    // Section 2.6. UI Events.
    //*****************************
    EVENT_SHOW_MAIN_MENU				= 41,
    EVENT_HINT_FINISHED					= 42,
    EVENT_GAME_MODE_CHANGED				= 43,
    EVENT_SHOW_MENU						= 44,
    EVENT_CLOSE_MENU					= 45,
    EVENT_SHOW_STORY					= 46,
    EVENT_SHOW_HUD						= 47,
    /// <summary>
    /// EVENT_COUNT follows implicitly at 49. New ids go before it and take the next number, so it
    /// stays equal to the id count.
    /// </summary>
    EVENT_GAME_OVER						= 48,

    // Section 2.6. Maximum.
    EVENT_COUNT,
};
