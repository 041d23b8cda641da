/*
 * Runs the store screen, whose m_taps and m_panels are parallel arrays indexed by ETap.
 * UIController sends SceneLoad first, carrying SA_state, which reports readiness and records which
 * tab to open. SetActivity(true) then slides the panel in from x=1000, selects the skill or
 * achievement tab, shows only the chosen tab's panel, localizes the tab labels and resets the game
 * state. Buttons slide the panel out to x=1000 for the main menu or to x=-1000 for the game or
 * tutorial. The scene switch comes after the tween's duration. Escape goes back to the main menu
 * or closes an open popup.
 */
using UnityEngine;
using System.Collections;

public class UIStore : MonoBehaviour {
    /// <summary>
    /// The order must match m_taps and m_panels, since values are used as indices.
    /// </summary>
    enum ETap
    {
        skill,
        item,
        skin,
        acheive,
        stats,
        ap
    }

    public UILabel m_angryPoint;
    public GameObject[] m_taps;
    public GameObject[] m_panels;
    public GameObject[] m_inappPurchases;
    public UILabel rankLabel;
    public UILabel startLabel;

    [SerializeField]
    private GameObject _luckyInappPopup;
    private bool _isShowLunckyInapp = false;   

    /// <summary>
    /// True opens the skill tab and false the achievement tab; SceneLoad sets it before SetActivity
    /// reads it.
    /// </summary>
    bool SkillOrAcheive = true;
    

    public void SetActivity(bool _state)
    {
        if(_state)
        {
            GameManager.Instance.m_gameState = GameManager.EGameState.Store;
            // From and to are set on every call because the same tween also plays the slide-outs
            // with other values; Reset starts it again from "from".
            base.gameObject.GetComponent<TweenPosition>().from = new Vector3(1000f, -50f, 0f);
            base.gameObject.GetComponent<TweenPosition>().to = new Vector3(0f, -50f, 0f);
            base.gameObject.GetComponent<TweenPosition>().Reset();
            base.gameObject.GetComponent<TweenPosition>().Play(true);
            if (SkillOrAcheive)
            {
                m_taps[(int)ETap.skill].GetComponent<UIToggle>().value = SkillOrAcheive;
            }
            else if(!SkillOrAcheive)
            {
                m_taps[(int)ETap.acheive].GetComponent<UIToggle>().value = !SkillOrAcheive;
            }
            // Panel i is shown only when tab i is toggled on and the tab object is active; every
            // other panel is hidden.
            for (int i = 0; i < m_taps.Length; i++)
            {
                if (m_taps[i].GetComponent<UIToggle>().value == true)
                {
                    if (m_taps[i].activeSelf == true)
                    {
                        NGUITools.SetActive(m_panels[i], true);
                    }
                    else
                    {
                        NGUITools.SetActive(m_panels[i], false);
                    }
                }
                else
                    NGUITools.SetActive(m_panels[i], false);
            }
            Localization localization = Localization.instance;
            // Only tabs 0 to 4 get localized labels here; the ap tab keeps its own text.
            m_taps[0].transform.Find("Label").GetComponent<UILabel>().text = localization.Get("SkillTap");
            m_taps[1].transform.Find("Label").GetComponent<UILabel>().text = localization.Get("ItemTap");
            m_taps[2].transform.Find("Label").GetComponent<UILabel>().text = localization.Get("SkinTap");
            m_taps[3].transform.Find("Label").GetComponent<UILabel>().text = localization.Get("Acheive");
            m_taps[4].transform.Find("Label").GetComponent<UILabel>().text = localization.Get("StatsTap");

            GameManager.Instance.Initalize();
            // With zero recorded plays, the tutorial flag is left as GameManager.Initalize set it.
            if (DataManager.Instance.gamePlayCount.Value != 0)
            {
                GameManager.Instance.isTutorialState = false;
            }
            SoundManager.Instance.PlayEffect(SoundManager.EEffect.Button);
        }
    }

    public void SceneLoad(bool state = true)
    {
        UIController.Instance.SetLoadingProgress(1.0f);
        SkillOrAcheive = state;
    }

    void Update()
    {
        m_angryPoint.text = DataManager.Instance.haveRuby.GetDisplayValue.ToString();

        // Android Back Key
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // With no popup open, Escape acts like the main-menu button; otherwise it destroys the
            // popup without calling its delegate.
            if (UIController.Instance.m_popup == null)
            {
                MainButtonClick();
            }
            else
            {
                Destroy(UIController.Instance.m_popup);
            }
        }
    }

    void MainButtonClick()
    {
        base.gameObject.GetComponent<TweenPosition>().from = new Vector3(0.0f, -50.0f, 0.0f);
        base.gameObject.GetComponent<TweenPosition>().to = new Vector3(1000.0f, -50.0f, 0.0f);
        base.gameObject.GetComponent<TweenPosition>().Reset();
        base.gameObject.GetComponent<TweenPosition>().Play(true);
        StartCoroutine(SwitchMainScene());
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.Button);
    }    
    IEnumerator SwitchMainScene()
    {
        yield return new WaitForSeconds(base.gameObject.GetComponent<TweenPosition>().duration);
        UIController.Instance.SwitchScene(UIController.EUIScene.MainMenu);
    }


    void StartButtonClick()
    {
        base.gameObject.GetComponent<TweenPosition>().from = new Vector3(0.0f, -50.0f, 0.0f);
        base.gameObject.GetComponent<TweenPosition>().to = new Vector3(-1000.0f, -50.0f, 0.0f);
        base.gameObject.GetComponent<TweenPosition>().Reset();
        base.gameObject.GetComponent<TweenPosition>().Play(true);
        StartCoroutine(SwitchGameScene());
        // Passes 0.4 where the game-over return paths pass 1.0 to the same BGMVolume call.
        SoundManager.Instance.BGMVolume(SoundManager.EBGM.Opening, 0.4f, 1.0f, 1.0f); 
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.Button);
    }
    IEnumerator SwitchGameScene()
    {
        yield return new WaitForSeconds(base.gameObject.GetComponent<TweenPosition>().duration);
        UIController.Instance.SwitchScene(UIController.EUIScene.Game);
    }

    void TutorialButtonClick()
    {
        base.gameObject.GetComponent<TweenPosition>().from = new Vector3(0.0f, -50.0f, 0.0f);
        base.gameObject.GetComponent<TweenPosition>().to = new Vector3(-1000.0f, -50.0f, 0.0f);
        base.gameObject.GetComponent<TweenPosition>().Reset();
        base.gameObject.GetComponent<TweenPosition>().Play(true);
        StartCoroutine(SwitchTutorialGameScene());
        SoundManager.Instance.BGMVolume(SoundManager.EBGM.Opening, 0.4f, 1.0f, 1.0f);
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.Button);
    }

    IEnumerator SwitchTutorialGameScene()
    {
        yield return new WaitForSeconds(base.gameObject.GetComponent<TweenPosition>().duration);
        UIController.Instance.SwitchScene(UIController.EUIScene.Game);
        // SwitchScene only records the request and the game screen loads on later frames, so the
        // flag is already set when it does.
        GameManager.Instance.isTutorialState = true;
    }

    void RubyTapClick()
    {
        // Hides purchase entries from index 4 onward; entries 0 to 3 keep their state.
        for (int i = 4; i < m_inappPurchases.Length; i++)
        {
            NGUITools.SetActive(m_inappPurchases[i], false);
            m_inappPurchases[i].SetActive(false);
        }
    }

    /// <summary>
    /// Only plays the click; the popup closes itself.
    /// </summary>
    void OkClickDelegate(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
    }
}
