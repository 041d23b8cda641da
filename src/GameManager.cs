/*
 * Central game-state controller: a singleton, found in the scene or created on first use, that
 * holds the run's counters, flags and shop price tables and moves the game between main menu,
 * tutorial, play, pause and end. StartGame resets every run value and derives punch force, bounce
 * and the angry gauge limit from the skill levels and selected character stored in DataManager.
 * Update then keeps the summed distance current and toggles angry mode as the gauge crosses its
 * limit. EndGame folds the run's results into the DataManager records and bumps the play count,
 * which StartGame reads to decide whether to send the player into the tutorial. Skill purchases
 * and refunds spend and return rubies against the price arrays that Start fills, so Start must run
 * before any shop or price call.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    #region Instance
    private static GameManager _instance;

    /// <summary>
    /// Returns the scene's GameManager, searching the scene on first use and creating a new "Game
    /// Manager" object with the component if none exists; the result is cached in _instance.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GameManager)) as GameManager;
                if (_instance == null)
                {
                    GameObject container = new GameObject("Game Manager");
                    _instance = container.AddComponent<GameManager>();
                }

            }

            return _instance;
        }
    }

    /// <summary>
    /// Clearing the cache on quit means any later Instance access searches the scene again rather
    /// than returning the cached reference.
    /// </summary>
    public void OnApplicationQuit()
    {
        _instance = null;
    }
    #endregion


    #region Variable

    /// <summary>
    /// Punch force gained per power skill level and per extra character unlock level; StartGame
    /// multiplies it by each.
    /// </summary>
    public const int IncreseForce = 6;
    /// <summary>
    /// Bounce value at bounce skill level 0; each level adds IncreseBouncy, so level 4 gives 0.2 +
    /// 4 * 0.05 = 0.4.
    /// </summary>
    public const float InitBouncy = 0.2f;
    public const float IncreseBouncy = 0.05f;

    /// <summary>
    /// Countdown used by InterstitialCount; starting at 1 puts the first ad on the second call.
    /// </summary>
    private int interstitialCount = 1;

    /// <summary>
    /// Set by EndGame when a weekly record is beaten and cleared again by StartGame.
    /// </summary>
    public bool _isRegister;

    // Skill Max
    [HideInInspector]
    public int[] aForcePrices;
    [HideInInspector]
    public int[] aBouncyPrices;
    [HideInInspector]
    public int[] aAPGetPrices;
    public int[] aMammothPrices;

    // CharMode ( unlock )
    public int[,] aCharUnLockPrices;

    public enum EGameState
    {
        MainMenu,
        Store,
        Start,
        Tutorial,
        Paues,
        End,
        Rank
    }
    /// <summary>
    /// Current phase. Pause stores Paues, and Resume returns to Start or Tutorial depending on
    /// isTutorialState.
    /// </summary>
    public EGameState m_gameState;

    public enum ETrainingModeChoice
    {
        Meteo,
        UFO,
        Bug,
        Drum,
        Rocket
    }
    public ETrainingModeChoice m_trainingModeChoice;

    /// <summary>
    /// Run values held in ProtectType wrappers. Start creates them, so they are null until Start
    /// has run.
    /// </summary>
    public ProtectType lifeCount;
    public ProtectType distance;
    public ProtectType highDistance;
    public ProtectType prevSumDistance;
    public ProtectType sumDistance;
    public ProtectType getRuby;

    /// <summary>
    /// Lives given at the start of each run or tutorial, and the cap the time machine refill
    /// respects.
    /// </summary>
    public readonly int gameLife = 3;
    public readonly float fastForward = 2.4f;
    public readonly int mammothMaxLevel = 5;

    public int m_punchForce;
    public float m_bouncyVal;

    public bool m_isStartGame = false;
    public bool m_isPause = false;

    public bool m_canUsingTimeMachineItem = false;
    public int m_timeMachineItemCount = 0;
    public bool m_isUsingTimeMachineItem = false;

    public bool m_canUsingMammothPowerUpItem = false;
    public bool m_isUsingMammothPowerUpItem = false;

    public bool _isUsingAngryModeItem = false;

    public bool m_isReachedMars = false;
    public bool m_isReachedJupiter = false;
    public bool m_isReachedPigmentLogo = false;

    public bool m_isQuestComplete = false;

    public bool m_isPerfectHit = false;
    public int m_perfectHitCount = 0;

    public int m_hitCount = 0;

    private DataManager m_dataManager;
    private FallingObjectManager m_fallingObjectManager;

    public GameObject m_moon;
    public GameObject m_jupiter;
    public GameObject m_ray;

    public bool m_isLateStart = false;
    public bool m_isFastForward = false;

    /// <summary>
    /// Angry gauge. The current value fills toward the maximum, and the previous value is a saved
    /// point that the time machine item copies back into the current one.
    /// </summary>
    public float m_maxAngryGuage;
    public float m_curAngryGuage;
    public float m_prevAngryGuage;

    public bool m_isAngryBABA = false;
    public bool m_isAngryItem = false;

    public int timingCount = 0;
    public int angleCount = 0;

    public bool isTutorialState;

    public bool isDay7One;

    [SerializeField]
    private Camera _skinCamera;

    [SerializeField]
    private Camera _acheieveCamera;

    [SerializeField]
    private Camera _rubyCamera;

    private int[] aItemPrices = {1000, 700, 2000};
    #endregion

    #region Etc
    void Start()
    {
        // Keeps the device screen awake for the whole session.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Each table is indexed by the current level, so an entry is the price of the next level.
        // The force table has 12 levels, bounce and AP 10, and mammoth 5.
        aForcePrices = new int[] 
        { 1000, 2000, 4000, 7000, 10000, 15000, 20000, 25000, 30000, 35000, 36000, 37000 };
        aBouncyPrices = new int[] 
        { 1000, 2000, 4000, 7000, 10000, 15000, 20000, 25000, 30000, 35000 };
        aAPGetPrices = new int[] 
        { 1000, 2000, 4000, 7000, 10000, 15000, 20000, 25000, 30000, 35000 };
        aMammothPrices = new int[]
        { 1000, 4000, 10000, 20000, 30000 };

        // Rows are character modes and columns are unlock levels, read by CharUnLockPrices as
        // [charMode, level].
        aCharUnLockPrices = new int[,] 
        {
            { 0,        1000,   1250,   1500,   1750,   2000,   2250 },
            { 5000,     1750,   2000,   2250,   2500,   2750,   3000 },
            { 15000,    5250,   6000,   6750,   7500,   8250,   9000 },
            { 25000,    8750,   10000,  11250,  12500,  13750,  15000},
            { 40000,    14000,  16000,  18000,  20000,  22000,  24000},
            { 50000,    17500,  20000,  22500,  25000,  27500,  30000},
            { 60000,    21000,  24000,  27000,  30000,  33000,  36000}
        };

        lifeCount       = new ProtectType();
        distance        = new ProtectType();
        highDistance    = new ProtectType();
        prevSumDistance = new ProtectType();
        sumDistance     = new ProtectType();
        getRuby         = new ProtectType();

        m_dataManager = DataManager.Instance;
        m_fallingObjectManager = FallingObjectManager.Instance;
        m_gameState = EGameState.MainMenu;
        // Forces a 16:9 aspect on the main camera and on each named camera, whatever the shape of
        // the screen.
        float ratio = 1.7777778f;

        Camera.main.aspect = ratio;
        GameObject.Find("Front Camera").GetComponent<Camera>().aspect = ratio;
        GameObject.Find("Back Camera").GetComponent<Camera>().aspect = ratio;
        GameObject.Find("UI Camera").GetComponent<Camera>().aspect = ratio;
        GameObject.Find("Popup Camera").GetComponent<Camera>().aspect = ratio;

        // Scales the achievement viewport by how far the real screen differs from 16:9; on a
        // 1920x1080 landscape screen this is 1.7778 * 1080 / 1920 = 1.0.
        _acheieveCamera.GetComponent<UIViewport>().fullSize = ratio * ( (float)Screen.height / (float)Screen.width);

        // Menu-time gauge limit of power level * 5 + 50; StartGame replaces it with its own
        // formula for each run.
        m_maxAngryGuage = m_dataManager.powerSkillLevel.Value * 5 + 50;

        DataManager.Instance.LoadSkinUnlockState();
    }

    void Update()
    {
        // Recomputed every frame so the total always equals the banked distance from earlier
        // flights plus the current one; PrevTotalScoreSet does the banking.
        sumDistance.Value = prevSumDistance.Value + distance.Value;

        // Entering angry mode clamps the gauge to its limit and swaps the background effects. The
        // !m_isAngryBABA check makes this fire once per crossing instead of every frame.
        if (m_curAngryGuage >= m_maxAngryGuage && !m_isAngryBABA)
        {
            m_curAngryGuage = m_maxAngryGuage;
            m_isAngryBABA = true;

            ParticleManager.Instance.EmitBG(ParticleManager.EParticle.BGAngry);
            ParticleManager.Instance.DisEmitBGAll();

            SoundManager.Instance.PlayEffect(SoundManager.EEffect.AngryBABA);
        }
        else if (m_curAngryGuage < m_maxAngryGuage && m_isAngryBABA)
        {
            // Leaving angry mode, once the gauge drops below the limit, brings back the fire and
            // smoke backgrounds.
            m_isAngryBABA = false;
            
            ParticleManager.Instance.DisEmitBG(ParticleManager.EParticle.BGAngry);
            ParticleManager.Instance.EmitBG(ParticleManager.EParticle.BGFire);
            ParticleManager.Instance.EmitBG(ParticleManager.EParticle.BGSmoke);
        }
    }
    #endregion

    #region Game State Function    // only function call
    /// <summary>
    /// Begins a run, or diverts to Tutorial when no game has been played yet or the tutorial is
    /// active; in that case it returns before anything below is reset.
    /// </summary>
    public void StartGame()
    {
        //tutorial
        if (DataManager.Instance.gamePlayCount.Value == 0 || isTutorialState)
        {
            Tutorial();
            return;
        }

        SoundManager.Instance.BGMVolume(SoundManager.EBGM.Opening, 0.4f, 1, 1);

        m_gameState = EGameState.Start;
        isTutorialState = false;
        
        Time.timeScale = 1.0f;
        // Here and elsewhere, fixedDeltaTime is kept at 0.02 times timeScale so the physics step
        // stays in proportion to game speed.
        Time.fixedDeltaTime = 0.02f * Time.timeScale;

        lifeCount.Value = gameLife;

        //Total Score Init
        prevSumDistance.Value = 0;
        sumDistance.Value = 0;
        highDistance.Value = 0;
        distance.Value = 0;
        getRuby.Value = 0;

        m_isUsingMammothPowerUpItem = false;
        m_isUsingTimeMachineItem = false;
        _isUsingAngryModeItem = false;

        m_fallingObjectManager.ReStartRoket();

        m_isQuestComplete = false;

        m_canUsingTimeMachineItem = true;
        m_isUsingTimeMachineItem = false;
        m_isReachedMars = false;

        m_moon.GetComponent<Moon>().ResetPosition();
        m_jupiter.GetComponent<Moon>().ResetPosition();
        m_ray.GetComponent<Moon>().ResetPosition();

        m_isPerfectHit = false;
        m_perfectHitCount = 0;

        m_hitCount = 0;
        
        // AngryGuage Reset
        m_maxAngryGuage = m_dataManager.powerSkillLevel.Value * 9 + 20;
        // The run's gauge limit is power level * 9 + 20, so level 2 gives 38. Both the current and
        // the saved values start empty.
        m_curAngryGuage = 0.0f;
        m_prevAngryGuage = 0.0f;

        timingCount = 0;
        angleCount = 0;

        _isRegister = false;

        // Stops coroutines started on this component so none from a previous run carries over.
        StopAllCoroutines();

        AngryPointBoxManager.Instance.StopVelocityAnimation();
        AngryPointBoxManager.Instance.ResetPigmentAP();

        PunchManager.Instance.m_collisionState = PunchManager.ECollisionState.eNone;

        // Force starts at power level * 6, and the character bonus below is added to it.
        m_punchForce = m_dataManager.powerSkillLevel.Value * IncreseForce;
        m_bouncyVal = InitBouncy + m_dataManager.bounceSkillLevel.Value * IncreseBouncy;  

        #region Baba Upgrade
            
        int charMode = DataManager.Instance.curCharMode.Value;
        // Unlock level counts from 1, so unLevel is the number of levels past the first; an unlock
        // level of 0 is floored to 0 instead of -1.
        int unLevel = m_dataManager.GetSkinUnlock(charMode) - 1;
        
        if ( m_dataManager.GetSkinUnlock(charMode) == 0 )
            unLevel = 0;
        
        // Each character adds a base bonus plus 6 per extra unlock level. For example, power level
        // 2 as Baba with unlock level 3 gives 12 + 90 + 2 * 6 = 114. A mode outside the listed
        // cases adds nothing.
        switch ((ECharMode)charMode)
        {
        case ECharMode.Baba:        m_punchForce += 90 + (unLevel * IncreseForce);     break;
        case ECharMode.Macho:       m_punchForce += 105 + (unLevel * IncreseForce);    break;
        case ECharMode.Quarterback: m_punchForce += 105 + (unLevel * IncreseForce);    break;
        case ECharMode.Ninja:       m_punchForce += 105 + (unLevel * IncreseForce);     break;
        case ECharMode.Alien:       m_punchForce += 120 + (unLevel * IncreseForce);     break;
        case ECharMode.Python:      m_punchForce += 120 + (unLevel * IncreseForce);     break;
        case ECharMode.Pitcher:     m_punchForce += 130 + (unLevel * IncreseForce);     break;
        }

        #endregion

        ParticleManager.Instance.EmitBG(ParticleManager.EParticle.BGFire);
        ParticleManager.Instance.EmitBG(ParticleManager.EParticle.BGSmoke);
    }

    /// <summary>
    /// Ends the run. It clears angry mode, switches to the game-over screen, raises any all-time or
    /// weekly record the run beat, and counts the play.
    /// </summary>
    public void EndGame()
    {
        m_curAngryGuage = 0;
        m_prevAngryGuage = 0.0f;
        m_isAngryBABA = false;

        ParticleManager.Instance.DisEmitBG(ParticleManager.EParticle.BGAngry);
        
        ParticleManager.Instance.EmitBG(ParticleManager.EParticle.BGFire);
        ParticleManager.Instance.EmitBG(ParticleManager.EParticle.BGSmoke);
        
        StopAllCoroutines();
        
        m_gameState = EGameState.End;

		UIGame.Instance.SwitchGameOverScene();
        
        {
            // Each record is only ever raised, never lowered; the run values are cast to int to
            // store them.
            if ( m_dataManager.highSumDistance.Value < sumDistance.Value )
                m_dataManager.highSumDistance.Value = (int)sumDistance.Value;
            
            if ( m_dataManager.highDistance.Value < highDistance.Value )
                m_dataManager.highDistance.Value = (int)highDistance.Value;
            
            if ( m_dataManager.highGetRuby.Value < getRuby.Value )
                m_dataManager.highGetRuby.Value = (int)getRuby.Value;
            
            // Beating either weekly record sets _isRegister, which StartGame clears again.
            if ( m_dataManager._weeklyHighSumDistance.Value < sumDistance.Value )
            {
                m_dataManager._weeklyHighSumDistance.Value = (int)sumDistance.Value;
                _isRegister = true;
            }
            
            if ( m_dataManager._weeklyHighDistance.Value < highDistance.Value )
            {
                m_dataManager._weeklyHighDistance.Value = (int)highDistance.Value;
                _isRegister = true;
            }
            
            // Once this count is nonzero, StartGame no longer routes to the tutorial on the count
            // alone.
            m_dataManager.gamePlayCount.Value++;
        }
    }

    /// <summary>
    /// Freezes the game by setting timeScale to 0, which also makes fixedDeltaTime 0.
    /// </summary>
    public void Pause()
    {
        m_gameState = EGameState.Paues;
        
        Time.timeScale = 0.0f;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
    }

    /// <summary>
    /// Returns to the tutorial or play state. Speed goes back to 2.0 when fast-forward is on and to
    /// 1.0 otherwise.
    /// </summary>
    public void Resume()
    {
        if (!isTutorialState)
        {
            m_gameState = EGameState.Start;
        }
        else
        {
            m_gameState = EGameState.Tutorial;
        }

        if ( m_isFastForward )
            Time.timeScale = 2.0f;
        else
            Time.timeScale = 1.0f;

        Time.fixedDeltaTime = 0.02f * Time.timeScale;
    }

    /// <summary>
    /// The first call also runs the one-time LateStart of the angry point box and mammoth managers,
    /// which builds their objects. Tutorial shares the same m_isLateStart guard, so whichever runs
    /// first does it.
    /// </summary>
    public void MainMenu()
    {
        if (m_isLateStart == false)
        {
            m_isLateStart = true;
            AngryPointBoxManager.Instance.LateStart();
            MammothManager.Instance.LateStart();
        }

        Initalize();

        m_gameState = EGameState.MainMenu;
        
        // CreateMeteo is invoked by name through SendMessage, so it is looked up at run time on
        // the components of the falling object manager's GameObject.
        m_fallingObjectManager.SendMessage("CreateMeteo");
    }

    /// <summary>
    /// Resets to a menu-ready baseline: angry mode off, full-volume music, normal speed and 0
    /// lives, and the current tutorial motion object is destroyed.
    /// </summary>
    public void Initalize()
    {   
        m_curAngryGuage = 0.0f;
        m_prevAngryGuage = 0.0f;
        m_isAngryBABA = false;

        ParticleManager.Instance.DisEmitBG(ParticleManager.EParticle.BGAngry);

        ParticleManager.Instance.EmitBG(ParticleManager.EParticle.BGFire);
        ParticleManager.Instance.EmitBG(ParticleManager.EParticle.BGSmoke);

        SoundManager.Instance.BGMVolume(SoundManager.EBGM.Opening, 1, 1, 1);

        Time.timeScale = 1.0f;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;

        lifeCount.Value = 0;

        m_fallingObjectManager.ResetRoket();

        StopAllCoroutines();

        Destroy(TutorialManager.Instance.m_curMotion);
    }
    #endregion

    #region Tutorial
    /// <summary>
    /// Starts a tutorial run with full lives and hands control to TutorialManager at its first
    /// touch step.
    /// </summary>
    public void Tutorial()
    {
        lifeCount.Value = gameLife;

        SoundManager.Instance.BGMVolume(SoundManager.EBGM.Opening, 0.4f, 1, 1);

        FallingObjectManager.Instance.ResetRoket();

        isTutorialState = true;

        m_gameState = EGameState.Tutorial;
        
        Time.timeScale = 1.0f;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;

        TutorialManager.Instance.m_tutorialState = TutorialManager.ETutorialState.TouchStay1;
        TutorialManager.Instance.ChangeState();

        if ( !Instance.m_isLateStart )
        {
            Instance.m_isLateStart = true;
            AngryPointBoxManager.Instance.LateStart();
            MammothManager.Instance.LateStart();
        }
    }
    #endregion

    #region Item
    /// <summary>
    /// Works only while the punch state is eFly and a time machine item is owned. It rewinds
    /// through PastCreateRoket, restores the saved gauge, adds one life up to 3, and puts the punch
    /// state back to eNone.
    /// </summary>
    public void TimeMachineItemUsing()
    {
        if (PunchManager.Instance.m_collisionState == PunchManager.ECollisionState.eFly)
        {
            if ( DataManager.Instance.timeMachineItemCount.Value > 0 )
            {
                m_fallingObjectManager.PastCreateRoket();

                m_timeMachineItemCount = 0;
                m_isUsingTimeMachineItem = true;
                
                Time.timeScale = 1.0f;
                Time.fixedDeltaTime = 0.02f * Time.timeScale;
                
                DataManager.Instance.timeMachineItemCount.Value--;

                // The achievement counter advances only while CheckAmountValue returns true for
                // this achievement.
                if ( AcheiveManager.Instance.CheckAmountValue(AcheiveManager.EAcheive.UsingTimeMachine) )
                {
                    DataManager.Instance._usingTimeMachineCount.Value++;
                }
                
                if(Instance.lifeCount.Value < 3)
                    Instance.lifeCount.Value +=1;
                
                m_curAngryGuage = m_prevAngryGuage;
                
                SoundManager.Instance.PlayEffect(SoundManager.EEffect.TimeMachine);
                
                PunchManager.Instance.m_collisionState = PunchManager.ECollisionState.eNone;
            }
        }
    }

    /// <summary>
    /// Needs m_canUsingMammothPowerUpItem, the eFly state and a stocked item. The flag is cleared
    /// on use, so a second use waits until the flag is set true again.
    /// </summary>
    public void MammothPowerUpItemUsing()
    {
        if (m_canUsingMammothPowerUpItem == true)
        {
            if (PunchManager.Instance.m_collisionState == PunchManager.ECollisionState.eFly)
            {
                if ( DataManager.Instance.mammothPowerUpItemCount.Value > 0 )
                {
                    MammothManager.Instance.MommothPowerUp();
                    
                    m_canUsingMammothPowerUpItem = false;
                    m_isUsingMammothPowerUpItem = true;
                    
                    DataManager.Instance.mammothPowerUpItemCount.Value--;

                    if ( AcheiveManager.Instance.CheckAmountValue(AcheiveManager.EAcheive.UsingStrongMammoth) )
                    {
                        DataManager.Instance._usingStrongMammothCount.Value++;
                    }
                    
                    SoundManager.Instance.PlayEffect(SoundManager.EEffect.MammothPowerUp);
                }
            }
        }
    }

    /// <summary>
    /// Fills the gauge to its limit and saves that as the time machine restore point; unlike the
    /// other items it does not check the punch state. Because the gauge now equals the limit,
    /// Update switches angry mode on.
    /// </summary>
    public void AnagryStateItemUsing()
    {
        if ( DataManager.Instance.angryModeItemCount.Value > 0 )
        {
            m_prevAngryGuage = m_maxAngryGuage;
            m_curAngryGuage = m_maxAngryGuage;
            _isUsingAngryModeItem = true;

            DataManager.Instance.angryModeItemCount.Value--;

            if ( AcheiveManager.Instance.CheckAmountValue(AcheiveManager.EAcheive.UsingAngryState) )
            {
                DataManager.Instance._usingAngryStateCount.Value++;
            }

            SoundManager.Instance.PlayEffect(SoundManager.EEffect.AngryBABA);
        }
    }
    #endregion

    #region Skill Level Control
    /// <summary>
    /// Buys the next force level only while the level is below the table length and the rubies
    /// cover aForcePrices at the current level; with 12 entries the level stops at 12.
    /// </summary>
    public void ForceLevelUp()
    {
        int forceLevel = m_dataManager.powerSkillLevel.Value;
        
        if ( forceLevel >= aForcePrices.Length )
            return;

        if (m_dataManager.haveRuby.Value >= aForcePrices[forceLevel])
        {
            m_dataManager.haveRuby.Value -= aForcePrices[forceLevel];
            m_dataManager.powerSkillLevel.Value += 1;
        }
    }

    /// <summary>
    /// Refunds the price paid for the current level, which sits at the previous index: level 3
    /// returns aForcePrices[2] = 4000.
    /// </summary>
    public void ForceLevelDown()
    {
        int forceLevel = m_dataManager.powerSkillLevel.Value;
        if ( forceLevel <= 0 )
            return;

        m_dataManager.haveRuby.Value += aForcePrices[forceLevel - 1];
        m_dataManager.powerSkillLevel.Value -= 1;
    }

    /// <summary>
    /// Same buying rule as ForceLevelUp, for bounce. It also refreshes m_bouncyVal so the change
    /// applies without waiting for StartGame.
    /// </summary>
    public void BouncyLevelUp()
    {
        int bouncyLevel = m_dataManager.bounceSkillLevel.Value;
        
        if ( bouncyLevel >= aBouncyPrices.Length )
            return;

        if (m_dataManager.haveRuby.Value >= aBouncyPrices[bouncyLevel])
        {
            m_dataManager.haveRuby.Value -= aBouncyPrices[bouncyLevel];
            m_dataManager.bounceSkillLevel.Value += 1;

            m_bouncyVal = InitBouncy + m_dataManager.bounceSkillLevel.Value * IncreseBouncy;
        }
    }

    /// <summary>
    /// Refund mirror of BouncyLevelUp, also recomputing m_bouncyVal.
    /// </summary>
    public void BouncyLevelDown()
    {
        int bouncyLevel = m_dataManager.bounceSkillLevel.Value;
        if ( bouncyLevel <= 0 )
            return;

        m_dataManager.haveRuby.Value += aBouncyPrices[bouncyLevel - 1];
        m_dataManager.bounceSkillLevel.Value -= 1;
        m_bouncyVal = InitBouncy + m_dataManager.bounceSkillLevel.Value * IncreseBouncy;
    }

    /// <summary>
    /// Same buying rule against aAPGetPrices, for the ruby skill level.
    /// </summary>
    public void APGetLevelUp()
    {
        int APLevel = m_dataManager.moreRubySkillLevel.Value;
        
        if ( APLevel >= aAPGetPrices.Length )
            return;

        if (m_dataManager.haveRuby.Value >= aAPGetPrices[APLevel])
        {
            m_dataManager.haveRuby.Value -= aAPGetPrices[APLevel];
            m_dataManager.moreRubySkillLevel.Value += 1;
        }
    }

    public void APGetLevelDown()
    {
        int APLevel = m_dataManager.moreRubySkillLevel.Value;
        if ( APLevel <= 0 )
            return;

        m_dataManager.haveRuby.Value += aAPGetPrices[APLevel - 1];
        m_dataManager.moreRubySkillLevel.Value -= 1;
    }

    /// <summary>
    /// Mammoth level is capped at 5 by the five-entry price table.
    /// </summary>
    public void MammothLevelUp()
    {
        int mammothLevel = m_dataManager.mammothSkillLevel.Value;
        
        if ( mammothLevel >= aMammothPrices.Length )
            return;
        
        if ( m_dataManager.haveRuby.Value >= aMammothPrices[mammothLevel] )
        {
            m_dataManager.haveRuby.Value -= aMammothPrices[mammothLevel];
            m_dataManager.mammothSkillLevel.Value += 1;
        }
    }

    public void MammothLevelDown()
    {
        int mammothLevel = m_dataManager.mammothSkillLevel.Value;
        if ( mammothLevel <= 0 )
            return;

        m_dataManager.haveRuby.Value += aMammothPrices[mammothLevel - 1];
        m_dataManager.mammothSkillLevel.Value -= 1;
    }
    #endregion

    #region CharMode
    /// <summary>
    /// Stores the chosen character and destroys the current character object held by BabaManager.
    /// </summary>
    public void ChoiceCharactor(int a_choice)
    {
        m_dataManager.curCharMode.Value = a_choice;       

        Destroy(BabaManager.Instance.m_baba); 
    }

    #endregion

    #region ETC
    /// <summary>
    /// Banks the running total into prevSumDistance so that Update adds later distance on top of
    /// it.
    /// </summary>
    public void PrevTotalScoreSet()
    {
        prevSumDistance.Value = sumDistance.Value;
    }

    private void GameCenterClick()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);       
    }

    /// <summary>
    /// The price getters index the tables directly; an index outside a table throws
    /// IndexOutOfRangeException.
    /// </summary>
    public int ForcePrices(int i)
    {
        return aForcePrices[i];
    }

    public int BouncyPrices(int i)
    {
        return aBouncyPrices[i];
    }

    public int APGetPrices(int i)
    {
        return aAPGetPrices[i];
    }

    public int MammothPrices(int i)
    {
        return aMammothPrices[i];
    }

    public int CharUnLockPrices(int charMode, int level)
    {
        return aCharUnLockPrices[charMode, level];
    }

    public int ItemPrices(int i)
    {
        return aItemPrices[i];
    }

    /// <summary>
    /// Counts down on each call; when the count is already 0 it shows an interstitial and resets to
    /// 2. From the start value of 1, ads fall on calls 2, 5, 8 and so on.
    /// </summary>
    public void InterstitialCount()
    {
        if (interstitialCount.Equals(0))
        {
            interstitialCount = 2;
            AdsManager.instance.ShowInterstitialAd();
        }
        else
            interstitialCount--;        
    }
    #endregion
}
