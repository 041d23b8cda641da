/*
 * Switches between UI screens, with one GameObject per EUIScene in m_uiControllers, indexed by the
 * enum value. Update runs whichever step updateSceneDelegate holds, cycling load, loading screen,
 * run, unload, cleanup and back to load. Load activates the next screen and sends it SceneLoad and
 * then SetActivity(true). The loading step waits until m_loadingProgress reaches 1, which screens
 * report through SetLoadingProgress. Run waits for SwitchScene to name a different scene, unload
 * deactivates the current one, and cleanup collects garbage. A call to SwitchScene at frame N on a
 * running screen activates the new one three frames later.
 */
using System;
using UnityEngine;

public class UIController : MonoBehaviour
{
    /// <summary>
    /// Values index m_uiControllers, so the array's order must match this enum, and every scene
    /// used needs an entry.
    /// </summary>
    public enum EUIScene
    {
        Logo,
        Opening1,
        Opening2,
        Opening3,
        MainMenu,
        Tutorial,
        Game,
        GameOver,
        Store,
        Rank,
        EvviniaLogo,
        Quest,
        Stats
    }

    private delegate void UpdateDelegate();

    // life time    
    private static UIController _instance;

    // popup  
    public GameObject m_popup;

    // scene change
    public EUIScene m_prevUIScene;    
    /// <summary>
    /// The current and next scene differ only between a SwitchScene call and the following load
    /// step; that difference is what UpdateSceneRun watches for.
    /// </summary>
    private EUIScene m_curUIScene;
    private EUIScene m_nextUIScene;
    public  GameObject[] m_uiControllers;

    // scene loading progress
    private float m_loadingProgress;


    public GameObject m_facebookLankPanel;

    /// <summary>
    /// Current step of the scene cycle; if it is null, Update does nothing.
    /// </summary>
    private UIController.UpdateDelegate updateSceneDelegate;
    /// <summary>
    /// Passed as the argument of every screen's SceneLoad; UIStore keeps it to choose its opening
    /// tab.
    /// </summary>
    public bool SA_state;

    /// <summary>
    /// Finds a UIController in the scene on first use and creates a "UI Controller" object only
    /// when none exists; the result is cached in _instance.
    /// </summary>
    public static UIController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(UIController)) as UIController;
                if (_instance == null)
                {
                    _instance = new GameObject("UI Controller").AddComponent<UIController>();
                }
            }
            return _instance;
        }
    }
    
    /// <summary>
    /// Only records the request; the actual change happens over the next Updates. If it is called
    /// twice before UpdateSceneRun runs, the later scene wins.
    /// </summary>
    public void SwitchScene(EUIScene _uiScene)
    {        
        m_prevUIScene = m_curUIScene;
        m_nextUIScene = _uiScene;
    }

    public void SetLoadingProgress(float amount)
    {
        m_loadingProgress = amount;
    }

    // Use this for initialization
    void Start()
    {
        // Only Korean and English set a language; any other system language leaves Localization's
        // current choice.
        if (Application.systemLanguage == SystemLanguage.Korean)
            Localization.instance.currentLanguage = "Korea";
        else if (Application.systemLanguage == SystemLanguage.English)
            Localization.instance.currentLanguage = "English";

        //Setting Target Frame Rate
        Application.targetFrameRate = 60;

        // Every screen starts inactive, so the first load step activates only Logo.
        for (int i = 0; i < m_uiControllers.Length; i++)
            NGUITools.SetActive(m_uiControllers[i], false);
        NGUITools.SetActive(m_facebookLankPanel, true);

        m_nextUIScene = EUIScene.Logo;
        this.updateSceneDelegate = new UIController.UpdateDelegate(this.UpdateSceneLoad);
        // Starting at 1 lets the first loading step pass without waiting.
        m_loadingProgress = 1.0f;
    }
    // Update is called once per frame
    void Update()
    {
        if (this.updateSceneDelegate != null)
        {
            this.updateSceneDelegate();
        }
    }

    private void UpdateSceneLoad()
    {
        // SendMessage is synchronous, so a screen whose SceneLoad calls SetLoadingProgress(1) is
        // ready before the next step runs.
        NGUITools.SetActive(m_uiControllers[(int)this.m_nextUIScene], true);
        this.m_uiControllers[(int)this.m_nextUIScene].SendMessage("SceneLoad", SA_state);
        this.m_uiControllers[(int)this.m_nextUIScene].SendMessage("SetActivity", true);
        
        // Making current equal next keeps UpdateSceneRun idle until SwitchScene is called again.
        this.m_curUIScene = this.m_nextUIScene;
        this.updateSceneDelegate = new UIController.UpdateDelegate(this.UpdateSceneLoadingScreen);
    }

    private void UpdateSceneLoadingScreen()
    {
        if (this.m_loadingProgress >= 1f)
        {
            this.updateSceneDelegate = new UIController.UpdateDelegate(this.UpdateSceneRun);
            // Reset so the next screen must report its own progress.
            m_loadingProgress = 0;
        }
    }

    private void UpdateSceneRun()
    {
        if (m_curUIScene != m_nextUIScene)
        {
            this.updateSceneDelegate = new UIController.UpdateDelegate(this.UpdateSceneUnload);
        }
    }

    private void UpdateSceneUnload()
    {
        // The inactive check skips SetActivity(false) for a screen that was already turned off.
        if (this.m_uiControllers[(int)this.m_curUIScene].activeSelf)
        {
            this.m_uiControllers[(int)this.m_curUIScene].SendMessage("SetActivity", false);
            NGUITools.SetActive(this.m_uiControllers[(int)this.m_curUIScene], false);
        }
        this.updateSceneDelegate = new UIController.UpdateDelegate(this.UpdateSceneCleanup);
    }

    private void UpdateSceneCleanup()
    {
        // Runs between unload and load, so the old screen is already inactive.
        GC.Collect();
        updateSceneDelegate = new UIController.UpdateDelegate(this.UpdateSceneLoad);
        m_loadingProgress = 0;
    }

    void ClickSoundPlay()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
    }

    #region Button Sound

    void ButtonSoundPlay()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.Button);
    }
    #endregion
    /// <summary>
    /// Spawns the one-button popup prefab under "Popup Pos" and stores it in m_popup, which the
    /// screens' Escape handlers check. The title key is blank, aKey is the explanation key and the
    /// button reads "Ok".
    /// </summary>
    public void CreateMessageBox(string aKey)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);

        m_popup = NGUITools.AddChild(GameObject.Find("Popup Pos"), Resources.Load("NGUI UI/Prefeb/UI Popup Ok") as GameObject);
        m_popup.GetComponent<UIPopup>().titleLabelKey.key = " ";
        m_popup.GetComponent<UIPopup>().explanationLabelKey.key = aKey;
        m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Ok";
        m_popup.GetComponent<UIPopup>().SetClickDelegate(ClickDelegate);
    }

    /// <summary>
    /// The popup closes itself, so the answer only needs the click sound.
    /// </summary>
    void ClickDelegate(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
    }
    
}
