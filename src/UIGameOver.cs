/*
 * Runs the game-over screen through messages from UIController. SceneLoad reports readiness, and
 * SetActivity(true) slides the panel in, submits the summed distance to a leaderboard and calls
 * GameManager's interstitial counter. Update refreshes the score, ruby and bonus labels every
 * frame and turns Escape into a quit popup. Each navigation handler sets nextUIScene, plays the
 * panel tween backward, and starts SwitchRankScene, which asks UIController to switch once the
 * tween's duration has passed. The Rank path first uploads the weekly bests through WWWRankManager
 * and moves on only on success or after the retry popup is cancelled.
 */
using UnityEngine;
using System.Collections;

public class UIGameOver : MonoBehaviour
{
    // Labaels
    public UILabel m_score;
    public UILabel m_meter;
    public UILabel m_getAngryPoint;
    public UILabel m_prize;

    public UILabel m_angryPoint;

    [SerializeField]
    private UILabel _sumDistanceBonuse;
    [SerializeField]
    private UILabel _distanceBonuse;

    [SerializeField]
    private GameObject shareButton;

    /// <summary>
    /// SwitchRankScene reads this only when its wait ends, so a handler that overwrites it during
    /// the wait changes where the screen goes.
    /// </summary>
    UIController.EUIScene nextUIScene;

    void Start()
    {

    }


    /// <summary>
    /// SetActivity(false) does nothing here; the slide-out is played by the navigation handlers
    /// instead.
    /// </summary>
    public void SetActivity(bool _state)
    {
        if (_state)
        {
            base.gameObject.GetComponent<TweenPosition>().Play(_state);

            // Buckets the achievement count into bands of five; for example, 7 gives "Achieve
            // 5~9", and 30 or more gives "Achieve 30~".
            int achieveLevel = DataManager.Instance._achevieCount.Value;
            string achieveLevelString = string.Empty;

            if(achieveLevel < 5)
            {
                achieveLevelString = "Achieve 0~4";
            }
            else if(achieveLevel < 10)
            {
                achieveLevelString = "Achieve 5~9";
            }
            else if (achieveLevel < 15)
            {
                achieveLevelString = "Achieve 10~14";
            }
            else if (achieveLevel < 20)
            {
                achieveLevelString = "Achieve 15~19";
            }
            else if (achieveLevel < 25)
            {
                achieveLevelString = "Achieve 20~24";
            }
            else if (achieveLevel < 30)
            {
                achieveLevelString = "Achieve 25~29";
            }
            else
            {
                achieveLevelString = "Achieve 30~";
            }

            // Submits the display value of the run's summed distance through GPGSManager.
            GPGSManager.InputHighScoreSumDistance(GameManager.Instance.sumDistance.GetDisplayValue, "LEADERBOARD_ID_PLACEHOLDER");

            GameManager.Instance.InterstitialCount();
        }
    }

    /// <summary>
    /// SUBMIT grants 2000 rubies and sets IsRating to 1; any other answer only plays the click.
    /// </summary>
    private void ReviewClickDelegate(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);

        if (state == UIPopupState.SUBMIT)
        {
            DataManager.Instance.haveRuby.Value += 2000;
            DataManager.Instance.IsRating = 1;
        }
    }

    /// <summary>
    /// Reports ready at once, so UIController's loading step passes on the next frame; the state
    /// argument is not used.
    /// </summary>
    public void SceneLoad(bool state = true)
    {
        UIController.Instance.SetLoadingProgress(1.0f);
    }

    void Update()
    {
        // The "#,0" pattern groups thousands with the current culture's separator, so 1234567
        // shows as 1,234,567 under a comma culture.
        m_score.text = string.Format("{0:#,0}", GameManager.Instance.sumDistance.GetDisplayValue);
        m_meter.text = string.Format("{0:#,0}", GameManager.Instance.highDistance.GetDisplayValue);
        m_getAngryPoint.text = string.Format("{0:#,0}", GameManager.Instance.getRuby.GetDisplayValue);
        m_angryPoint.text = DataManager.Instance.haveRuby.GetDisplayValue.ToString();
        // Bonus is distance × (achievements × 0.003 + re-achievements × 0.0005), truncated to int.
        // For example, 10000 m with 10 and 4 gives a factor of 0.032, which shows "320 m". It uses
        // .Value, not the display value.
        _sumDistanceBonuse.text = Localization.instance.Get("Bonus") + " " + string.Format("{0:#,0}", (int)(GameManager.Instance.sumDistance.Value * (DataManager.Instance._achevieCount.Value* 0.003f + DataManager.Instance._reAchvieCount.Value*0.0005f))) + " m";
        _distanceBonuse.text = Localization.instance.Get("Bonus") + " " + string.Format("{0:#,0}", (int)(GameManager.Instance.highDistance.Value * (DataManager.Instance._achevieCount.Value * 0.003f + DataManager.Instance._reAchvieCount.Value * 0.0005f)))+ " m";

        if (GameManager.Instance.m_isQuestComplete)
        {
            // [ff66aa] and [-] are NGUI colour tags around the reward amount; the label is emptied
            // when no quest was completed.
            m_prize.text = Localization.instance.Get("Prize") + ": [ff66aa]" + QuestManager.Instance.CurQuestCompensation + "[-] " + Localization.instance.Get("Ruby");
        }
        else
        {
            m_prize.text = string.Empty;
        }

        // Android Back Key
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape toggles: it opens the Quit/Cancel popup when none is shown, and otherwise
            // destroys whatever popup m_popup holds, without calling that popup's delegate.
            if (UIController.Instance.m_popup == null)
            {
                UIController.Instance.m_popup = NGUITools.AddChild(GameObject.Find("Popup Pos"),
                    Resources.Load("NGUI UI/Prefeb/UI Popup Ok Cancel") as GameObject);
                UIController.Instance.m_popup.GetComponent<UIPopup>().titleLabelKey.key = "GameQuitTitle";
                UIController.Instance.m_popup.GetComponent<UIPopup>().explanationLabel.text = Localization.instance.Get("GameQuitExplan");
                UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Quit";
                UIController.Instance.m_popup.GetComponent<UIPopup>().cancelLabelKey.key = "Cancel";
                UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(GameQuitDelegate);
            }
            else
            {
                Destroy(UIController.Instance.m_popup);
            }
        }
    }

    public void Achive()
    {
        // Achive and Rank differ only in the flag passed to LoginGPGS.
        GPGSManager.LoginGPGS(true);
    }

    public void Rank()
    {
        GPGSManager.LoginGPGS(false);
    }


    /// <summary>
    /// Only SUBMIT quits the application; CANCEL just plays the click.
    /// </summary>
    void GameQuitDelegate(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);

        if (state == UIPopupState.SUBMIT)
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Uploads the weekly best summed distance and best distance under the "id" player pref; the
    /// result arrives in CompleteRegisterScore.
    /// </summary>
    void ContinueClick()
    {
        WWWRankManager.Instance.UpdateScoreWrap(PlayerPrefs.GetString("id"), DataManager.Instance._weeklyHighSumDistance.Value, DataManager.Instance._weeklyHighDistance.Value, CompleteRegisterScore);
    }

    void ReadyClick()
    {
        // Sets SA_state to true so UIStore's SceneLoad selects its skill tab.
        nextUIScene = UIController.EUIScene.Store;

        UIController.Instance.SA_state = true;
        base.gameObject.GetComponent<TweenPosition>().Play(false);
        StartCoroutine(SwitchRankScene());
        SoundManager.Instance.BGMVolume(SoundManager.EBGM.Opening, 1.0f, 1.0f, 1.0f);       
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.Button);
    }


    /// <summary>
    /// GoHome and GoGame follow ReadyClick's path, but without touching SA_state.
    /// </summary>
    void GoHome()
    {
        nextUIScene = UIController.EUIScene.MainMenu;
        base.gameObject.GetComponent<TweenPosition>().Play(false);
        StartCoroutine(SwitchRankScene());
        SoundManager.Instance.BGMVolume(SoundManager.EBGM.Opening, 1.0f, 1.0f, 1.0f);
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.Button);
    }


    void GoGame()
    {
        nextUIScene = UIController.EUIScene.Game;
        base.gameObject.GetComponent<TweenPosition>().Play(false);
        StartCoroutine(SwitchRankScene());
        SoundManager.Instance.BGMVolume(SoundManager.EBGM.Opening, 1.0f, 1.0f, 1.0f);
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.Button);
    }

    void RankClick()
    {
            // Posts the weekly bests; CompleteRegisterScore then switches to the target.
            nextUIScene = UIController.EUIScene.Rank;
            ContinueClick();
    }
    /// <summary>
    /// On success it leaves for nextUIScene. On failure it opens an Ok/Cancel popup whose answer
    /// goes to OnClickTryRegister.
    /// </summary>
    void CompleteRegisterScore(bool state)
    {
        if (state)
        {
            base.gameObject.GetComponent<TweenPosition>().Play(false);
            StartCoroutine(SwitchRankScene());
            SoundManager.Instance.BGMVolume(SoundManager.EBGM.Opening, 1.0f, 1.0f, 1.0f);
            SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
            SoundManager.Instance.PlayEffect(SoundManager.EEffect.Button);
        }
        else
        {
            UIController.Instance.m_popup = NGUITools.AddChild(GameObject.Find("Popup Pos"), Resources.Load("NGUI UI/Prefeb/UI Popup Ok Cancel") as GameObject);
            UIController.Instance.m_popup.GetComponent<UIPopup>().titleLabelKey.key = "Try Register?";
            UIController.Instance.m_popup.GetComponent<UIPopup>().explanationLabel.text = Localization.instance.Get("Try Register?");
            UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Ok";
            UIController.Instance.m_popup.GetComponent<UIPopup>().cancelLabelKey.key = "Cancel";
            UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(OnClickTryRegister);
        }
    }

    /// <summary>
    /// SUBMIT retries the upload, so failure and retry can repeat until success or CANCEL. CANCEL
    /// leaves for nextUIScene without a registered score.
    /// </summary>
    void OnClickTryRegister(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);

        if (state == UIPopupState.SUBMIT)
        {
            ContinueClick();
        }
        else if (state == UIPopupState.CANCEL)
        {
            base.gameObject.GetComponent<TweenPosition>().Play(false);
            StartCoroutine(SwitchRankScene());
            SoundManager.Instance.BGMVolume(SoundManager.EBGM.Opening, 1.0f, 1.0f, 1.0f);
            SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
            SoundManager.Instance.PlayEffect(SoundManager.EEffect.Button);
        }
    }

    /// <summary>
    /// Waits the tween's duration so the slide-out finishes before the switch; WaitForSeconds runs
    /// on scaled time.
    /// </summary>
    IEnumerator SwitchRankScene()
    {
        yield return new WaitForSeconds(base.gameObject.GetComponent<TweenPosition>().duration);
        UIController.Instance.SwitchScene(nextUIScene);
    }

    void Share()
    {
    }
}
