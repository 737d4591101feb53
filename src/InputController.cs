/*
 * Turns raw touches into gesture events once per frame: Update polls TouchManager for the first
 * touch's phase and, together with Input.touchCount, sends start, move, stationary, end, swipe,
 * tap and double-tap events through EventHandler, each with a Hashtable or Vector2 payload. A
 * swipe's direction is fixed by GetSwipeDirection once the finger has moved 90 units from where it
 * went down, and stays valid only while later samples keep the same one of eight 45-degree
 * sectors. Start position, start time, direction and validity flag persist between frames and are
 * reset when the touch ends, so Update must run every frame to see each phase.
 */
using UnityEngine;
using System.Collections;

public class InputController
{
    public Vector2 CurDist { get; protected set; }
    public Vector2 PrevDist { get; protected set; }

    public float TouchDelta { get; protected set; }
    public float SpeedTouch0 { get; protected set; }
    public float SpeedTouch1 { get; protected set; }
    public float HorizDelta { get; protected set; }
    public float VertDelta { get; protected set; }

    /// <summary>
    /// SWIPE_TRIGGER_LENGTH (100) is the distance at which a valid swipe fires while still moving;
    /// SWIPE_MIN_LENGTH (90) is the distance at which the direction is locked in.
    /// </summary>
    public static readonly float SWIPE_TRIGGER_LENGTH = 100.0f;
    public const float SWIPE_DIAGONAL_RANGE = 45.0f;
    public const float SWIPE_HORIZONTAL_RANGE = 45.0f;
    public const float SWIPE_VERTICAL_RANGE = 45.0f;
    public const float SWIPE_MIN_LENGTH = 90.0f;

    // Touch tracking state
    private SwipeDirection m_swipeDirection;
    /// <summary>
    /// True from the moment a direction is locked until the direction changes, a swipe fires during
    /// movement, or the touch ends.
    /// </summary>
    private bool m_validSwipe;
    private Vector2 m_touchStartPos;
    private Vector2 m_touchStartFirstPos;
    private Vector2 m_touchStartSecondPos;
    private float m_touchStartTime;


    /* ---- CONTRUCTOR AND INIT METHODS ----  */
    public InputController()
    {
        m_swipeDirection = SwipeDirection.SWIPE_INVALID;
        m_validSwipe = false;
        m_touchStartPos = new Vector2(0.0f, 0.0f);
        m_touchStartTime = 0.0f;
    }

    // Do Cleanup
    public void Destroy()
    {

    }
    /* ---------------------------- */

    bool m_enabled = true;
    /// <summary>
    /// When false, Update returns before TouchManager.ProcessTouches, so no touch state changes and
    /// no events are sent.
    /// </summary>
    public bool enabled
    {
        get { return m_enabled; }
        set { m_enabled = value; }
    }

    /// <summary>
    /// Converts the start-to-end vector to degrees, mapped from atan2's -180..180 into 0..360, and
    /// picks one of eight 45-degree sectors centred on the axes and diagonals. (100, 100) gives 45,
    /// SWIPE_RIGHT_TOP; (0, -120) gives -90, then 270, SWIPE_BOTTOM. A zero vector gives atan2(0,
    /// 0) = 0, SWIPE_RIGHT.
    /// </summary>
    private SwipeDirection GetSwipeDirection(Vector2 touchStartPoint, Vector2 touchEndPoint)
    {
        Vector2 unitCircleVector = (touchEndPoint - touchStartPoint);
        float angle = Mathf.Rad2Deg * Mathf.Atan2(unitCircleVector.y, unitCircleVector.x);
        if (angle < 0.0f)
            angle = 360.0f + angle;
        SwipeDirection direction = SwipeDirection.SWIPE_INVALID;

        if (angle < 22.5f || angle >= 337.5f)
            direction = SwipeDirection.SWIPE_RIGHT;
        else if (angle < 67.5f && angle >= 22.5f)
            direction = SwipeDirection.SWIPE_RIGHT_TOP;
        else if (angle < 112.5f && angle >= 67.5f)
            direction = SwipeDirection.SWIPE_TOP;
        else if (angle < 157.5f && angle >= 112.5f)
            direction = SwipeDirection.SWIPE_LEFT_TOP;
        else if (angle < 202.5f && angle >= 157.5f)
            direction = SwipeDirection.SWIPE_LEFT;
        else if (angle < 247.5f && angle >= 202.5f)
            direction = SwipeDirection.SWIPE_LEFT_BOTTOM;
        else if (angle < 292.5f && angle >= 247.5f)
            direction = SwipeDirection.SWIPE_BOTTOM;
        else if (angle < 337.5f && angle >= 292.5f)
            direction = SwipeDirection.SWIPE_RIGHT_BOTTOM;
        return direction;
    }

    public void Update()
    {
        if (!enabled)
            return;

        TouchManager.ProcessTouches();

        float TOUCH_MIN_LEN = SWIPE_MIN_LENGTH;
        float VALID_SWIPE_LEN = SWIPE_TRIGGER_LENGTH;
        float VALID_SWIPE_TIME = 1.0f;

        // Retrieve touch phase for first touch
        TouchPhaseEnum touchStatus;
        // All phase logic keys off touch index 0; a second finger only changes which branch runs,
        // through Input.touchCount.
        TouchManager.GetTouchPhase(0, out touchStatus);

        // Check touch phase
        switch (touchStatus)
        {
            case TouchPhaseEnum.BEGAN:
                {
                    if (Input.touchCount == 1)
                    {
                        // Get touch position
                        TouchManager.GetTouchPos(0, out m_touchStartPos);

                        Hashtable FirstTouchData = new Hashtable();
                        FirstTouchData.Add("touchPoint", m_touchStartPos);

                        EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_TOUCH_START, FirstTouchData);
                    }
                    else if (Input.touchCount == 2)
                    {
                        // Get touch position
                        TouchManager.GetTouchPos(0, out m_touchStartFirstPos);
                        TouchManager.GetTouchPos(1, out m_touchStartSecondPos);

                        Hashtable twotouchdata = new Hashtable();
                        twotouchdata.Add("firstTouchPoint", m_touchStartFirstPos);
                        twotouchdata.Add("secondTouchPoint", m_touchStartSecondPos);
                        EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_TOUCH_TWO_FINGER_START, twotouchdata);
                    }
                    // Start time is recorded for any finger count, but start positions only for
                    // one or two fingers.
                    m_touchStartTime = Time.time;

                    break;
                }

            case TouchPhaseEnum.MOVED:
                {
                    if (Input.touchCount == 1)
                    {
                        // Get touch position
                        Vector2 touchMovePoint = new Vector2();
                        TouchManager.GetTouchPos(0, out touchMovePoint);

                        Vector2 tDelta = touchMovePoint - m_touchStartPos;


                        // Direction locks once the finger is at least 90 units from the start;
                        // after that any sample in another sector cancels the swipe for the rest
                        // of the touch, since m_swipeDirection stays set and only the else branch
                        // can run.
                        if (m_swipeDirection == SwipeDirection.SWIPE_INVALID && tDelta.magnitude >= TOUCH_MIN_LEN)
                        {
                            m_swipeDirection = GetSwipeDirection(m_touchStartPos, touchMovePoint);
                            m_validSwipe = true;
                        }
                        else if (m_validSwipe && (m_swipeDirection != GetSwipeDirection(m_touchStartPos, touchMovePoint)))
                        {
                            m_validSwipe = false;
                        }

                        // Fires the swipe mid-gesture once a valid swipe reaches 100 units, then
                        // clears the flag so it fires at most once per touch. A clear flag also
                        // makes the ENDED phase send a tap rather than a second swipe.
                        if (m_validSwipe && tDelta.magnitude >= VALID_SWIPE_LEN)
                        {
                            m_validSwipe = false;
                            Hashtable SwipeData = new Hashtable();
                            SwipeData.Add("touchPoint", m_touchStartPos);
                            SwipeData.Add("swipeDirection", m_swipeDirection);
                            SwipeData.Add("swipeMagnitude", tDelta.magnitude);
                            SwipeData.Add("fingerCount", TouchManager.touchCount);

                            EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_TOUCH_SWIPE, SwipeData);
                        }

                        Hashtable moveData = new Hashtable();
                        moveData.Add("touchPos", touchMovePoint);
                        moveData.Add("touchPoint", m_touchStartPos);
                        moveData.Add("deltaPos", tDelta);
                        moveData.Add("swipeDirection", m_swipeDirection);
                        // Movement events are sent only beyond 12 units from the start, so small
                        // jitter after touch-down raises none.
                        if(tDelta.magnitude >= 12.0f)
                             EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_TOUCH_MOVING, moveData);
                    }
                    else if (Input.touchCount == 2)
                    {
                        // Get touch position
                        Vector2 movePoint = new Vector2();
                        TouchManager.GetTouchPos(0, out movePoint);

                        // Two-finger movement reports only the first finger's displacement from
                        // its own start point.
                        Vector2 tMDelta = movePoint - m_touchStartFirstPos;
                       

                        Hashtable twoTouchData = new Hashtable();
                        twoTouchData.Add("touchDelta", tMDelta);

                        EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_TOUCH_TWO_FINGER_MOVING, twoTouchData);
                    }

                    break;
                }

            case TouchPhaseEnum.STATIONARY:
                {
                    // Get touch position
                    Vector2 stopPoint = new Vector2();
                    TouchManager.GetTouchPos(0, out stopPoint);

                    Hashtable touchStationary = new Hashtable();
                    touchStationary.Add("stopPoint", stopPoint);

                    EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_TOUCH_STATIONARY, touchStationary);

                    break;
                }

            case TouchPhaseEnum.ENDED:
                {
                    // Get touch position
                    Vector2 endPoint = new Vector2();
                    TouchManager.GetTouchPos(0, out endPoint);

                    // Delta is measured from the one-finger start position, which a two-finger
                    // start does not update.
                    Vector2 tDelta = endPoint - m_touchStartPos;

                    Hashtable touchEndData = new Hashtable();
                    touchEndData.Add("endPoint", endPoint);
                    touchEndData.Add("deltaPos", tDelta);
                    touchEndData.Add("fingerCount", TouchManager.touchCount);


                    EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_TOUCH_END, touchEndData);

                    float end_time = Time.time;

                    // A swipe is sent on release when the direction stayed valid and the touch
                    // lasted at most 1 second; this covers swipes between 90 and 100 units, since
                    // longer ones already fired and cleared the flag. Any other release, including
                    // a slow or broken swipe, sends EVENT_TOUCH_TAP with the end point.
                    if (m_validSwipe && (end_time - m_touchStartTime) <= VALID_SWIPE_TIME)
                    {

                        Hashtable SwipeData = new Hashtable();
                        SwipeData.Add("touchPoint", m_touchStartPos);
                        SwipeData.Add("swipeDirection", m_swipeDirection);
                        SwipeData.Add("swipeMagnitude", tDelta.magnitude);

                        EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_TOUCH_SWIPE, SwipeData);



                    }
                    else
                    {

                        EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_TOUCH_TAP, endPoint);
                    }

                    // Clearing both fields lets the next touch lock a new direction.
                    m_validSwipe = false;
                    m_swipeDirection = SwipeDirection.SWIPE_INVALID;


                    // Process taps
                    if (Input.touchCount == 1)
                    {
                        // A tapCount of 2 on a single-finger release marks a quick second tap,
                        // sent as a double tap in addition to the tap event above.
                        int tapCount = Input.GetTouch(0).tapCount;

                        switch (tapCount)
                        {
                            case 1:
                                break;
                            case 2:
                                EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_TOUCH_DOUBLE_TAP, endPoint);
                                break;
                        }
                    }


                    break;
                }

        }
    }
}
