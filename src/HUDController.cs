/*
 * Drives the in-game HUD from events: the constructor looks up labels, the energy bar and the
 * pause and game-over panels under the object tagged GameHud, keeps the score and gem label
 * variants that match Main.m_eCurrentSelectedPlayerType and hides the others, then subscribes to
 * eight event ids. EventHandlerCallBack routes gem, point and energy events into running totals,
 * and pause, resume and game-over events into SetState, which calls StateChange only when the
 * state really changes. Update must run every frame to ease the energy bar toward the energy
 * total, and Init resets totals and labels for a new run. Game over adds the run's gems to a
 * stored per-player total and keeps the stored best score through PlayerPrefs.
 */
using UnityEngine;

/*************************************************************************************************
 * This is the HUD controller. This controller is responsible for handling the HUD elements.
 * The HUD controller will trigger display of all HUD elements as and when required.
*************************************************************************************************/
public class HUDController : EventListener
{
    // HUD Root object
    private GameObject m_ptrHudRoot;

    // HUD game play labels
    private UILabel m_lPoints;
    private UILabel m_lGemsCount;

    // Energy level bar
    private UISprite m_sEnergyLevel;

    // Panels
    private GameObject m_ptrPausePanel;
    private GameObject m_ptrHUdPanel;
    private GameObject m_ptrFionnaPause;
    private GameObject m_ptrFinnPause;
    private GameObject m_ptrFionnaBGPause;
    private GameObject m_ptrFinnBGPause;
    private GameObject m_ptrGameoverPanel;
    private GameObject m_ptrFionna;
    private GameObject m_ptrWhiteCake;
    private GameObject m_ptrFionnaBGOver;
    private GameObject m_ptrFinn;
    private GameObject m_ptrYellowCake;
    private GameObject m_ptrFinnBGOver;   

    // HUD state variable
    private EHudState m_eState;

    // HUD state variables
    private int m_iPoints;
    private int m_iGems;
    private float m_fTotalEnergy;

    /// <summary>
    /// Holds the best score for the selected player type as read or raised by the last game over;
    /// being static, it is shared by all instances and readable from other classes.
    /// </summary>
    public static int m_iBestScore;
    private int m_iTempScore;
    private UILabel m_lGameOverPoints;
    private UILabel m_lGameOverGemsCount;
    private UILabel m_lHighScore;

    /// <summary>
    /// Spring constants for the energy bar easing in Update: m_fHealthAccel damps the carried
    /// velocity each frame, m_fHealthConvert scales the gap between target and shown fill, and
    /// m_fHealthOffset is the velocity carried from frame to frame.
    /// </summary>
    float m_fHealthAccel;
    float m_fHealthConvert;
    float m_fHealthOffset;

    /* ---- CONSTRUCTOR AND INITIALIZE METHODS ---- */
    public HUDController()
    {
        // Set the initial state
        m_eState = EHudState.None;

        // Fetch HUD root element
        m_ptrHudRoot = GameObject.FindWithTag("GameHud");

        // Every lookup below hangs off the tagged root; without it all widget fields stay null.
        if (m_ptrHudRoot != null)
        {
            // Fetch HUD panel
            m_ptrHUdPanel = m_ptrHudRoot.transform.Find("Camera/Anchor/HUDPanel").gameObject;

            // Fetch score and gems labels
            if (Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna)
            {
                // Each player type has its own score label; the matching one is kept and the other
                // is deactivated so only one is shown.
                m_lPoints = m_ptrHudRoot.transform.Find("Camera/Anchor/HUDPanel/Anchor - TopLeft/lbl_Scorepoints").GetComponent<UILabel>();
                m_ptrHudRoot.transform.Find("Camera/Anchor/HUDPanel/Anchor - TopLeft/lbl_Scorepoints_Finn").gameObject.SetActive(false);
            }
            else if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Finn)
            {
                m_lPoints = m_ptrHudRoot.transform.Find("Camera/Anchor/HUDPanel/Anchor - TopLeft/lbl_Scorepoints_Finn").GetComponent<UILabel>();
                m_ptrHudRoot.transform.Find("Camera/Anchor/HUDPanel/Anchor - TopLeft/lbl_Scorepoints").gameObject.SetActive(false);
            }


            if (m_lPoints != null)
            {
                m_lPoints.text = "0";
            }
            else
            {

            }

            // Fetch score and gems labels
            if (Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna)
            {
                // Same per-player selection as the score label, applied to the gem counter.
                m_lGemsCount = m_ptrHudRoot.transform.Find("Camera/Anchor/HUDPanel/Anchor - Top/lbl_Gems").GetComponent<UILabel>();
                m_ptrHudRoot.transform.Find("Camera/Anchor/HUDPanel/Anchor - Top/lbl_Gems_Finn").gameObject.SetActive(false);
            }
            else if (Main.m_eCurrentSelectedPlayerType == EPlayerType.Finn)
            {
                m_lGemsCount = m_ptrHudRoot.transform.Find("Camera/Anchor/HUDPanel/Anchor - Top/lbl_Gems_Finn").GetComponent<UILabel>();
                m_ptrHudRoot.transform.Find("Camera/Anchor/HUDPanel/Anchor - Top/lbl_Gems").gameObject.SetActive(false);
            }
            
            if (m_lGemsCount != null)
            {
                m_lGemsCount.text = "0";
            }
            else 
            {

            }

            // Fetch energy bar
            m_sEnergyLevel = m_ptrHudRoot.transform.Find("Camera/Anchor/HUDPanel/Anchor - TopRight/Panel/tex_energyBG/tex_energyFill").GetComponent<UISprite>();
            // A full bar (fill 1.0) matches the starting energy total of 100 set further down.
            if (m_sEnergyLevel != null)
            {
                m_sEnergyLevel.fillAmount = 1.0f;
            }
            else 
            {

            }

            // Fetch pause panel
            m_ptrPausePanel = m_ptrHudRoot.transform.Find("Camera/Anchor/PausePanel").gameObject;

            // The pause panel holds a background and a character image for each player type;
            // StateChange switches between the pairs on pause.
            if (m_ptrPausePanel != null)
            {
                m_ptrFinnBGPause = m_ptrPausePanel.transform.Find("Anchor - Center/FinnBG").gameObject;
                m_ptrFionnaBGPause = m_ptrPausePanel.transform.Find("Anchor - Center/FionnaBG").gameObject;
                m_ptrFionnaPause = m_ptrPausePanel.transform.Find("Anchor - Left/FionnaTex").gameObject;
                m_ptrFinnPause = m_ptrPausePanel.transform.Find("Anchor - Left/FinnTex").gameObject;
            }

            // Fetch the game over panel
            m_ptrGameoverPanel = m_ptrHudRoot.transform.Find("Camera/Anchor/GameOverPanel").gameObject;
            // The game-over panel likewise has a character image, a background and a right-hand
            // image per player type, toggled as pairs by StateChange.
            if (m_ptrGameoverPanel != null)
            {
                m_ptrFionna = m_ptrGameoverPanel.transform.Find("Anchor - Left/tex_fionna").gameObject;
                m_ptrFinn = m_ptrGameoverPanel.transform.Find("Anchor - Left/tex_finn").gameObject;

                m_ptrFinnBGOver = m_ptrGameoverPanel.transform.Find("Anchor - Center/Panel/FinnBG").gameObject;
                m_ptrFionnaBGOver = m_ptrGameoverPanel.transform.Find("Anchor - Center/Panel/FionnaBG").gameObject;

                m_ptrWhiteCake = m_ptrGameoverPanel.transform.Find("Anchor - Right/tex_characterFionna").gameObject;
                m_ptrYellowCake = m_ptrGameoverPanel.transform.Find("Anchor - Right/tex_characterFinn").gameObject;              
               
                // Fetch score and gems labels
                m_lGameOverPoints = m_ptrHudRoot.transform.Find("Camera/Anchor/GameOverPanel/Anchor - Center/Panel/lbl_ScoreCount").GetComponent<UILabel>();
                if (m_lGameOverPoints != null)
                {
                    m_lGameOverPoints.text = "0";
                }
                else
                {

                }

                m_lGameOverGemsCount = m_ptrHudRoot.transform.Find("Camera/Anchor/GameOverPanel/Anchor - Center/Panel/lbl_GemsCount").GetComponent<UILabel>();
                if (m_lGameOverGemsCount != null)
                {
                    m_lGameOverGemsCount.text = "0";
                }
                else
                {

                }

                // The best-score label starts with the stored high score for the selected player
                // type; PlayerPrefs.GetInt returns 0 for a key that was never written.
                m_lHighScore = m_ptrHudRoot.transform.Find("Camera/Anchor/GameOverPanel/Anchor - Center/Panel/lbl_HighScore").GetComponent<UILabel>();
                if(m_lHighScore != null)
                {
                    if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna)
                    {
                        m_lHighScore.text = "Best Score : " + PlayerPrefs.GetInt("FionnaHighScore");    
                    }
                    else
                    {
                         m_lHighScore.text = "Best Score : " + PlayerPrefs.GetInt("FinnHighScore");    
                    }
                        
                }
            }
            else
            {

            }
        }
        else 
        {

        }

        m_iPoints = 0;
        m_iGems = 0;
        // Energy is on a 0 to 100 scale; Update multiplies it by 0.01 to get the bar's fill
        // target.
        m_fTotalEnergy = 100f;

        m_fHealthAccel   = 0.95f;
        m_fHealthConvert = 0.5f;
        m_fHealthOffset  = 0f;

        // Register events
        RegisterEvents();
    }

    /// <summary>
    /// Prepares a new run: counters back to zero, energy to 100 with Global.PlayerEnergy kept in
    /// step, every label to 0, a full bar, and the best-score label re-read from PlayerPrefs so it
    /// shows a score saved by the previous game over.
    /// </summary>
    public void Init()
    {
        m_iPoints = 0;
        m_iGems = 0;
        m_fTotalEnergy = 100f;
        Global.PlayerEnergy = (int)m_fTotalEnergy;

        if (m_lPoints != null)
        {
            m_lPoints.text = "0";
        }

        if (m_lGemsCount != null)
        {
            m_lGemsCount.text = "0";
        }

        if (m_lGameOverPoints != null)
        {
            m_lGameOverPoints.text = "0";
        }

        if (m_lGameOverGemsCount != null)
        {
            m_lGameOverGemsCount.text = "0";
        }

        if (m_sEnergyLevel != null)
        {
            m_sEnergyLevel.fillAmount = 1.0f;
        }

        m_lHighScore = m_ptrHudRoot.transform.Find("Camera/Anchor/GameOverPanel/Anchor - Center/Panel/lbl_HighScore").GetComponent<UILabel>();
        if (m_lHighScore != null)
        {
            if (Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna)
            {
                m_lHighScore.text = "BestScore : " + PlayerPrefs.GetInt("FionnaHighScore");
            }
            else
            {
                m_lHighScore.text = "BestScore : " + PlayerPrefs.GetInt("FinnHighScore");
            }
        }
       
    }
    /* -------------------------------------------- */

    // Update
    public void Update()
    {
        // Damped spring toward the target fill 0.01 * m_fTotalEnergy: the carried offset decays by
        // m_fHealthAccel and gains half the remaining gap. From rest at fill 1.0 after energy
        // drops to 60: offset = (0.6 - 1.0) * 0.5 = -0.2, fill 0.8; next frame offset = -0.2 *
        // 0.95 + (0.6 - 0.8) * 0.5 = -0.29, fill 0.51, overshooting before settling at 0.6.
        m_fHealthOffset      = ( m_fHealthOffset * m_fHealthAccel ) + ( ( 0.01f * m_fTotalEnergy ) - m_sEnergyLevel.fillAmount ) * m_fHealthConvert;
        // Clamps the shown fill to 0.001..1 even when the energy total goes above 100 or below 0,
        // so the bar never reaches exactly zero.
        m_sEnergyLevel.fillAmount = Mathf.Min(1.0f, Mathf.Max(0.001f, m_sEnergyLevel.fillAmount + m_fHealthOffset));
    
    }
    /// <summary>
    /// The only place in this class that removes the listeners added by the constructor.
    /// </summary>
    public void Destroy()
    {
        // Unregister events
        UnRegisterEvents();
    }

    /// <summary>
    /// Runs StateChange only on a real transition, so repeating a state does nothing; a second
    /// EVENT_GAME_OVER while already in GameOver does not add the gems to the stored total again.
    /// </summary>
    public void SetState(EHudState state)
    {
        EHudState state2 = m_eState;
        m_eState = state;

        if(state2 != m_eState)
        {
            StateChange();
        }
    }

    private void StateChange()
    {
        switch (m_eState)
        {
            // Resuming to GamePlay changes no objects here.
            case EHudState.GamePlay:
                break;

            case EHudState.Paused:
                // Shows the background and character image of the selected player type in the
                // pause panel and hides the other pair.
                if (Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna)
                {
                    m_ptrFionnaBGPause.SetActive(true);
                    m_ptrFinnBGPause.SetActive(false);
                    m_ptrFinnPause.SetActive(false);
                    m_ptrFionnaPause.SetActive(true);
                }
                else
                {
                    m_ptrFionnaBGPause.SetActive(false);
                    m_ptrFinnBGPause.SetActive(true);
                    m_ptrFionnaPause.SetActive(false);
                    m_ptrFinnPause.SetActive(true);

                }
                break;

            case EHudState.GameOver:
                
                // Swaps the in-game HUD panel for the game-over panel.
                m_ptrHUdPanel.SetActive(false);
                m_ptrGameoverPanel.SetActive(true);
                
                
                if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna)
                {
                    m_ptrFinn.SetActive(false);
                    m_ptrYellowCake.SetActive(false);
                    m_ptrFionna.SetActive(true);
                    m_ptrWhiteCake.SetActive(true);
                    m_ptrFinnBGOver.SetActive(false);
                    m_ptrFionnaBGOver.SetActive(true);
                    // Hands this run's gems to UIControllerMenu and adds them to the stored
                    // per-player gem total; a stored 120 plus 15 gems this run becomes 135.
                    UIControllerMenu.g_iEarnedGems = m_iGems;
                    PlayerPrefs.SetInt("fionna_gems", PlayerPrefs.GetInt("fionna_gems") + m_iGems);
                }
                else
                {
                    m_ptrFinn.SetActive(true);
                    m_ptrYellowCake.SetActive(true);
                    m_ptrFionna.SetActive(false);
                    m_ptrWhiteCake.SetActive(false);
                    m_ptrFinnBGOver.SetActive(true);
                    m_ptrFionnaBGOver.SetActive(false);
                    UIControllerMenu.g_iEarnedGems = m_iGems;
                    PlayerPrefs.SetInt("finn_gems", PlayerPrefs.GetInt("finn_gems") + m_iGems);
                }

                // Concatenating with string.Empty turns the int into its decimal text.
                m_lGameOverPoints.text = string.Empty + m_iPoints;
                m_lGameOverGemsCount.text = string.Empty + m_iGems;
               
                m_iTempScore = m_iPoints;
                if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna)
                {
                    m_iBestScore = PlayerPrefs.GetInt("FionnaHighScore");
                }
                else
                {
                    m_iBestScore = PlayerPrefs.GetInt("FinnHighScore");
                }

                // Compares this run's points with the stored best for the player type. Higher:
                // shows the new-best message and stores the run's score. Lower: shows the stored
                // best and writes the same value back. Equal: the label keeps its previous text
                // and nothing is written. With a stored 500, a run of 620 stores 620; a run of 400
                // shows Best Score: 500.
                if (m_iTempScore > m_iBestScore)
                {
                    m_lHighScore.text = "New Best Score!";
                    m_iBestScore = m_iTempScore;
                    if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna)
                    {
                        PlayerPrefs.SetInt("FionnaHighScore", m_iBestScore);
                        
                    }
                    else
                    {
                        PlayerPrefs.SetInt("FinnHighScore", m_iBestScore);
                       
                    }
                }
                else if (m_iTempScore < m_iBestScore)
                {
                    m_lHighScore.text = "Best Score: " + m_iBestScore;
                    if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna)
                    {
                        PlayerPrefs.SetInt("FionnaHighScore", m_iBestScore);
                        
                    }
                    else
                    {
                        PlayerPrefs.SetInt("FinnHighScore", m_iBestScore);
                        
                    }                   
                }

                // Save writes the gem total and the high score to disk right away.
                PlayerPrefs.Save();
                break;
        }
    }

    /* ---- CALLBACK METHODS ----  */
    public void RegisterEvents()
    {
        // Subscribes this instance to the eight events handled by EventHandlerCallBack; the
        // constructor calls this once.
        EventHandler.SharedInstance().AddListener(EventId.EVENT_UPDATE_GEMS, this);
        EventHandler.SharedInstance().AddListener(EventId.EVENT_UPDATE_POINTS, this);
        EventHandler.SharedInstance().AddListener(EventId.EVENT_UPDATE_ENERGY, this);
        EventHandler.SharedInstance().AddListener(EventId.EVENT_GAME_PAUSE, this);
        EventHandler.SharedInstance().AddListener(EventId.EVENT_RESUME, this);
        EventHandler.SharedInstance().AddListener(EventId.EVENT_PLAYER_FALLING, this);
        EventHandler.SharedInstance().AddListener(EventId.EVENT_PLAYER_PICKED_UP, this);
        EventHandler.SharedInstance().AddListener(EventId.EVENT_GAME_OVER, this);
    }

    public void UnRegisterEvents()
    {
        EventHandler.SharedInstance().RemoveListener(EventId.EVENT_UPDATE_GEMS, this);
        EventHandler.SharedInstance().RemoveListener(EventId.EVENT_UPDATE_POINTS, this);
        EventHandler.SharedInstance().RemoveListener(EventId.EVENT_UPDATE_ENERGY, this);
        EventHandler.SharedInstance().RemoveListener(EventId.EVENT_GAME_PAUSE, this);
        EventHandler.SharedInstance().RemoveListener(EventId.EVENT_RESUME, this);
        EventHandler.SharedInstance().RemoveListener(EventId.EVENT_PLAYER_FALLING, this);
        EventHandler.SharedInstance().RemoveListener(EventId.EVENT_PLAYER_PICKED_UP, this);
        EventHandler.SharedInstance().RemoveListener(EventId.EVENT_GAME_OVER, this);
    }

    /// <summary>
    /// Dispatches subscribed events. Gem, point and energy events need a boxed int payload, since
    /// each is unboxed with (int); a null payload is ignored. Pause, resume and game over become
    /// state changes, while falling and pick-up hide and show the whole HUD root, panels included.
    /// </summary>
    public void EventHandlerCallBack(EventId type, object data)
    {
        switch (type)
        {
            case EventId.EVENT_UPDATE_GEMS:
                if(data != null)
                {
                    UpdateGems((int)data);
                }
                break;

            case EventId.EVENT_UPDATE_POINTS:
                if (data != null)
                {
                    UpdatePoints((int)data);
                }
                break;

            case EventId.EVENT_UPDATE_ENERGY:
                if (data != null)
                {
                    // The int is widened to float for UpdateEnergy.
                    UpdateEnergy((int)data);
                }
                break;

             case EventId.EVENT_GAME_PAUSE:
                SetState(EHudState.Paused);
                break;
             case EventId.EVENT_RESUME:
                SetState(EHudState.GamePlay);
                break;
             case EventId.EVENT_PLAYER_FALLING:
                m_ptrHudRoot.SetActive(false);
                break;
             case EventId.EVENT_PLAYER_PICKED_UP:
                m_ptrHudRoot.SetActive(true);
                break;
             case EventId.EVENT_GAME_OVER:
                SetState(EHudState.GameOver);
                break;
        }
    }
    /* --------------------------- */

    /* ---- EVENT HANDLERS ---- */
    private void UpdateGems(int gems)
    {
        // Gem and point events carry increments, not totals; the label shows the running sum.
        m_iGems += gems;
        m_lGemsCount.text = string.Empty + m_iGems;
    }

    private void UpdatePoints(int score)
    {
        m_iPoints += score;
        m_lPoints.text = string.Empty + m_iPoints;
        // Each point increment plays the Audio/ztink clip, muted rather than skipped when
        // Main.g_bSoundOn is false.
        AudioSource clip = SoundManager.SharedInstance.PlayClip("Audio/ztink", 0.75f, false);
        clip.mute = !Main.g_bSoundOn;

    }

    /// <summary>
    /// Adds the signed energy change to the total with no clamping, so the total can leave 0..100;
    /// only the bar fill is clamped, in Update. A change of zero leaves the total as it was. The
    /// int cast truncates toward zero when copying to Global.PlayerEnergy.
    /// </summary>
    private void UpdateEnergy(float energy)
    {
        if(energy < 0.0f)
        {
            m_fTotalEnergy += energy;
        }
        else if (energy > 0.0f)
        {
            m_fTotalEnergy += energy;
        }

        Global.PlayerEnergy = (int)m_fTotalEnergy;
    }

    
    /* ------------------------ */

}
