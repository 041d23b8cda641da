/*
 * Drives an NGUI main menu. SetActivity(true) slides the menu pieces in with TweenPosition, starts
 * a fade out of an opaque overlay, checks daily attendance and registers the ads button. Update
 * runs whichever per-frame delegate is installed and toggles a quit popup on Escape. The option,
 * week and credit popups are created under the "Popup Pos" object and stored in
 * UIController.Instance.m_popup. Their buttons reach this component by method name, so renaming a
 * handler disconnects it. Day handlers record a claim through AttendanceManager, update the shared
 * flag arrays and pay a reward, while scene switches reverse the slide tweens, wait their length
 * and change scene.
 */
using UnityEngine;
using System.Collections;
using System.Text;

/// <summary>
/// UI 씬을 제어합니다
/// </summary>
public class UIMainMenu : MonoBehaviour {

  /// <summary>
  /// Set in Awake, so it is null until this component has awoken. The most recently awakened
  /// instance replaces any earlier one.
  /// </summary>
  private static UIMainMenu _instance;
  public static UIMainMenu Instance { get { return _instance; } }

  /// <summary>
  /// Colour of the fade overlay. Alpha starts at 1 (opaque) and is not reset, so a later
  /// SetActivity(true) finds it already at 0 and the fade ends on its first frame.
  /// </summary>
  private Color m_padeColor = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
  /// <summary>
  /// Combined with the factor of 2 in UpdateSceneFadeIn, alpha falls by deltaTime each frame. A
  /// fade from 1 to 0 therefore takes about one second, for example about 60 frames at 60 fps.
  /// </summary>
  private readonly float m_fadeInOutTime = 2f;
  /// <summary>
  /// Slide-tween length cached by SetActivity(true). The scene-switch coroutines wait this long, so
  /// before the first activation it is 0 and they switch without waiting.
  /// </summary>
  private float m_spriteAngryBabaDuration;

  public GameObject m_panelFadeInOut;
  public GameObject m_spriteAngryBaba;

  public GameObject m_menu;
  public GameObject m_pigmentCompany;

  /// <summary>
  /// Sound toggle of the option popup. Its value is true when sound is muted.
  /// </summary>
  public UIToggle m_soundButton2;
  // The option popup's Ads button, kept because Week and CREDIT overwrite m_popup while it is open.
  GameObject m_optionAds;
    TweenAlpha Alpha;
    TweenAlpha Alpha2;

    public UIInput _uiNameInput; // 네임값

  // 출석 팝업
  public GameObject _okButton;
  /// <summary>
  /// Attendance indicator, kept visible by delayWeekPopUp while today is still unclaimed.
  /// </summary>
  public GameObject _onWeekSprite;
  /// <summary>
  /// Main-menu ads button. It is registered with InputAdsId on activation and released in
  /// OnDisable.
  /// </summary>
  public GameObject ads;
  /// <summary>
  /// Receives the footer text, with Application.version appended, when the menu is activated.
  /// </summary>
  public UILabel _label;
  
  private void Awake() {
    _instance = this;
  }

  void Start() {
  }

  // 불이나 추가적인 정보를 갱신할 때 활성화 비활성화 합니다
  public void SetActivity (bool _state) {

    // Passing false does nothing. All setup happens only on activation.
    if (_state) {

            _label.text = "EXAMPLE STUDIO INC & SAMPLE MEDIA CO.,LTD 2018 ALL RIGHTS RESERVED (V " + Application.version + ")";


            // Play(true) runs the slide tweens forward. The scene-switch coroutines play the same
            // tweens with false to slide the pieces back out.
            m_spriteAngryBaba.GetComponent<TweenPosition>().Play(true);
            m_menu.GetComponent<TweenPosition>().Play(true);
            m_pigmentCompany.GetComponent<TweenPosition>().Play(true);
            // MainMenu waits for the tween's duration, so GameManager.MainMenu runs after the
            // slide-in has finished.
            StartCoroutine(MainMenu());
            // From the next Update on, the fade step runs every frame until it replaces itself
            // with UpdateSceneRun.
            updateSceneDelegate = new UpdateDelegate(UpdateSceneFadeIn);
      m_spriteAngryBabaDuration = m_spriteAngryBaba.GetComponent<TweenPosition>().duration;

        // Runs on every activation and may open the week popup.
        CheckAttend();
        GPGSManager.InputAcheive("ACHIEVEMENT_ID_PLACEHOLDER");
        // Registers the main ads button and starts its cool-down display. OnDisable releases it
        // again.
        InputAdsId.instance.InputAdsButton(ads);
        InputAdsId.instance.OnCoolTime();
        }
  }

    /// <summary>
    /// Fills AttendanceManager's flag arrays from the stored day count. Example: with 3 days taken
    /// and today unclaimed, indices 0 to 2 are blocked and index 3 (day four) becomes claimable.
    /// </summary>
    void CheckAttend()
    {
        // ResetAttendanceDay는 마지막 날짜 기록후 8일째 저절로된다.
        if (AttendanceManager.instance.IsCanAttendance())
        {
            // 주간 돌아오는것 체크
            if (AttendanceManager.instance.IsMaxAttendance())
            {
                // This reset must come before the indexing below. With a count of 7 the next index
                // would be 7, which is outside the 7-slot arrays; after the reset, index 0 is
                // offered instead.
                AttendanceManager.instance.ResetAttendanceDay();
            }
            for (int k = 0; k < AttendanceManager.instance.GetAttendanceDay(); k++)
            {
                AttendanceManager.instance._buttonEnable[k] = false;
                AttendanceManager.instance._blockEnable[k] = true;
            }
            AttendanceManager.instance._buttonEnable[AttendanceManager.instance.GetAttendanceDay()] = true;
            AttendanceManager.instance._blockEnable[AttendanceManager.instance.GetAttendanceDay()] = false;
            // isDay7One follows the week flag: true for 1, false for 0. Any other value leaves it
            // unchanged.
            if (DataManager.Instance._oneWeeked.Value == 1)
            {
                GameManager.Instance.isDay7One = true;
            }
            else if (DataManager.Instance._oneWeeked.Value == 0)
            {
                GameManager.Instance.isDay7One = false;
            }
            // Started by name, so StopCoroutine with the same string can stop it.
            StartCoroutine("delayWeekPopUp");
        }
        else
        {
            // Today is already claimed, so taken days are shown blocked and no index is made
            // claimable here.
            for (int k = 0; k < AttendanceManager.instance.GetAttendanceDay(); k++)
            {
                AttendanceManager.instance._buttonEnable[k] = false;
                AttendanceManager.instance._blockEnable[k] = true;
            }
            _onWeekSprite.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the week popup after 0.4 seconds, then refreshes the indicator every frame for as long
    /// as the coroutine runs. Unity stops it when this object is disabled or destroyed.
    /// </summary>
    IEnumerator delayWeekPopUp()
    {
        yield return new WaitForSeconds(0.4f);
        SetWeekedPopUp();

        while (true)
        {
            if (AttendanceManager.instance.IsCanAttendance())
            {
                _onWeekSprite.SetActive(true);
            }
            else
            {
                _onWeekSprite.SetActive(false);
            }
            yield return null;
        }
    }

    /// <summary>
    /// Reads the tween's duration directly instead of using the cached field, which is assigned
    /// after this coroutine starts.
    /// </summary>
    IEnumerator MainMenu()
  {
    yield return new WaitForSeconds( m_spriteAngryBaba.GetComponent<TweenPosition>().duration );
    GameManager.Instance.MainMenu();
  }

  // 배경이 다 그려졌으면 로딩을 끕니다
  public void SceneLoad( bool state = true ) {
    // Reports loading as fully complete (progress 1.0).
    UIController.Instance.SetLoadingProgress( 1.0f );
  }
  
  /// <summary>
  /// Holds the per-frame step: UpdateSceneFadeIn during the fade and UpdateSceneRun after it. It is
  /// null before SetActivity(true), so Update then only handles Escape.
  /// </summary>
  private delegate void UpdateDelegate();
  private UpdateDelegate updateSceneDelegate;
  
  // 매 프레임 업데이트합니다
  private void Update() {

    if( updateSceneDelegate != null ) {
      updateSceneDelegate();
    }

    // Escape toggles the quit confirmation. With no popup open it builds one; with any popup open,
    // including the option or week popup, it destroys that popup instead.
    if( Input.GetKeyUp( KeyCode.Escape ) )
      {
            if (UIController.Instance.m_popup == null)
            {
                // The prefab is loaded from Resources on each press and parented under Popup Pos.
                // The label values set below are localisation keys.
                UIController.Instance.m_popup = NGUITools.AddChild(GameObject.Find("Popup Pos"), Resources.Load("NGUI UI/Prefeb/UI Popup Ok Cancel") as GameObject);
                UIController.Instance.m_popup.GetComponent<UIPopup>().titleLabelKey.key=("GameQuitTitle");
                UIController.Instance.m_popup.GetComponent<UIPopup>().explanationLabel.text = Localization.instance.Get("GameQuitExplan");
                UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = ("Quit");
                UIController.Instance.m_popup.GetComponent<UIPopup>().cancelLabelKey.key = ("Cancel");
                UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(GameQuitDelegate);
            }
            else
            {
                // Destroying the object leaves m_popup holding a destroyed reference, which Unity
                // compares equal to null, so the next Escape builds a new popup.
                Destroy(UIController.Instance.m_popup);
            }
        }
  }

  /// <summary>
  /// Plays the click for any choice, and quits only when the state is Submit.
  /// </summary>
  private void GameQuitDelegate(UIPopupState state)
  {
    SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
    if (state == UIPopupState.Submit)
    {
      Application.Quit();
    }
  }

  /// <summary>
  /// Each frame re-activates the overlay and lowers its alpha. Once alpha reaches 0 it is clamped,
  /// the overlay is hidden and Update switches to UpdateSceneRun, so this step runs only until the
  /// fade completes.
  /// </summary>
  private void UpdateSceneFadeIn() {
    NGUITools.SetActive( m_panelFadeInOut, true );
    
    m_padeColor.a -= (Time.deltaTime / m_fadeInOutTime)*2;

    if (m_padeColor.a <= 0 ) {
      updateSceneDelegate = new UpdateDelegate( UpdateSceneRun );
      m_padeColor.a = 0.0f;
            NGUITools.SetActive(m_panelFadeInOut, false);
        }

    // This also runs on the final frame, writing alpha 0 to the material of the now hidden panel.
    m_panelFadeInOut.GetComponent<Renderer>().material.color = m_padeColor;
  }

  private void UpdateSceneRun() {
    
  }

  private void StartButtonClick() {
    StartCoroutine( SwitchSceneDuration() );
    SoundManager.Instance.PlayEffect( SoundManager.EEffect.UIClick );
  }

  /// <summary>
  /// Sets SA_state to true before switching, as SwitchSceneShop also does. SwitchSceneAcheive sets
  /// it to false and switches to the same Store scene, so this flag is the only difference between
  /// them.
  /// </summary>
  IEnumerator SwitchSceneDuration() {
        UIController.Instance.SA_state = true;
    m_spriteAngryBaba.GetComponent<TweenPosition>().Play(false);
    m_menu.GetComponent<TweenPosition>().Play(false);
    m_pigmentCompany.GetComponent<TweenPosition>().Play(false);
    // Waits for the cached slide length so the scene changes after the pieces have slid out.
    yield return new WaitForSeconds( m_spriteAngryBabaDuration );
    UIController.Instance.SwitchScene( UIController.EUIScene.Store );
  }

    /// <summary>
    /// Builds the option popup and wires its buttons. Each call instantiates a new popup, so the
    /// handlers added below go onto new buttons each time.
    /// </summary>
    public void OptionPopUp()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        UIController.Instance.m_popup = NGUITools.AddChild(
            GameObject.Find("Popup Pos"),
            Resources.Load("NGUI UI/Prefeb/UI Popup Option") as GameObject);
        UIController.Instance.m_popup.transform.localScale= new Vector3(1.3f,1.3f,1f);
        // Closing the option popup runs dummyDelegate, which releases this popup's Ads button from
        // InputAdsId.
        UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(dummyDelegate);
        // 팝업 안에서 보상형 광고 출력
        if (!AdsManager.instance.IsLoadedRewardVideo())
        {
            // Requests a reward video ahead of time when none is loaded, so the Ads button has one
            // to show.
            AdsManager.instance.RequestRewardVideo();
        }
        m_optionAds = UIController.Instance.m_popup.transform.Find("Ads").gameObject;
        InputAdsId.instance.InputAdsButton(m_optionAds);
        InputAdsId.instance.OnCoolTime();
        // The EventDelegate and UIButtonMessage bindings below call methods of this component by
        // name. Each string must match a method name here exactly.
        UIController.Instance.m_popup.transform.Find("Ads").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "AdsReWard"));
        UIController.Instance.m_popup.transform.Find("PRIVACY POLICY").GetComponent<UIButton>()
           .onClick.Add(new EventDelegate(this, "ClickPrivacyPolicyButton"));
        UIController.Instance.m_popup.transform.Find("CREDIT").GetComponent<UIButton>()
            .onClick.Add(new EventDelegate(this, "ClickCreditButton"));
        UIController.Instance.m_popup.transform.Find("MAIL Button").GetComponent<UIButton>()
            .onClick.Add(new EventDelegate(this, "ClickMailButton"));
        UIController.Instance.m_popup.transform.Find("MORE GAME Button").GetComponent<UIButton>()
            .onClick.Add(new EventDelegate(this, "ClickMoreGameButton"));
        UIController.Instance.m_popup.transform.Find("FACE BOOK Button").GetComponent<UIButton>()
        .onClick.Add(new EventDelegate(this, "ClickFacebookButton"));

        UIController.Instance.m_popup.transform.Find("Sound").GetComponent<UIButtonMessage>().target = this.gameObject;
        UIController.Instance.m_popup.transform.Find("Sound").GetComponent<UIButtonMessage>().functionName = "SoundClick2";

        UIController.Instance.m_popup.transform.Find("Store").GetComponent<UIButtonMessage>().target = this.gameObject;
        UIController.Instance.m_popup.transform.Find("Store").GetComponent<UIButtonMessage>().functionName = "GoShop";

        UIController.Instance.m_popup.transform.Find("Week").GetComponent<UIButtonMessage>().target = this.gameObject;
        UIController.Instance.m_popup.transform.Find("Week").GetComponent<UIButtonMessage>().functionName = "SetWeekedPopUp";
        if (AttendanceManager.instance.IsCanAttendance())
        {
            // The second child of the Week button is shown while today's attendance is unclaimed.
            UIController.Instance.m_popup.transform.Find("Week").GetChild(1).gameObject.SetActive(true);
        }

        UIController.Instance.m_popup.transform.Find("GoAcheiveTest").GetComponent<UIButtonMessage>().target = this.gameObject;
        UIController.Instance.m_popup.transform.Find("GoAcheiveTest").GetComponent<UIButtonMessage>().functionName = "GoAcheive";
        // The second child of the achievement button follows AcheiveManager.Instance.OnAcheive.
        UIController.Instance.m_popup.transform.Find("GoAcheiveTest").GetChild(1).gameObject.SetActive(AcheiveManager.Instance.OnAcheive);

        // A toggle from an earlier, destroyed popup compares equal to null in Unity, so it is
        // fetched again from the new popup.
        if (m_soundButton2 == null)
            m_soundButton2 = UIController.Instance.m_popup.transform.Find("Sound").GetComponent<UIToggle>();
        Alpha2 = m_soundButton2.gameObject.transform.Find("Background").gameObject.GetComponent<TweenAlpha>();
        // Syncs the toggle with the current sound state. Sound on sets value false, plays the
        // background fade in reverse and unmutes. Sound off sets value true, plays the fade
        // forward and mutes again.
        if (SoundManager.Instance.bSoundOn)
        {
            m_soundButton2.value = false;
            Alpha2.PlayReverse();
            SoundManager.Instance.UnMute();
        }
        else
        {
            m_soundButton2.value = true;
            Alpha2.PlayForward();
            SoundManager.Instance.Mute();
        }
    }

    /// <summary>
    /// Builds the week popup, opened by the option Week button or by delayWeekPopUp, and draws each
    /// day from the shared flag arrays. CheckAttend must have filled those arrays first; otherwise
    /// no day shows as claimable or blocked.
    /// </summary>
    public void SetWeekedPopUp()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        StringBuilder sb = new StringBuilder();

            //pop up 달기
            UIController.Instance.m_popup = NGUITools.AddChild(
            GameObject.Find("Popup Pos"),
            Resources.Load("NGUI UI/Prefeb/UI Popup Week") as GameObject);
        UIController.Instance.m_popup.transform.localScale = new Vector3(1.3f, 1.3f, 1f);
        UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(dummyDelegate1);
        // Week flag 0 is the first week, where only Day7 changes once skin 1 is unlocked. Week
        // flag 1 uses alternate sprites for days 1, 3, 5 and 7; days 1, 5 and 7 also pay larger
        // rewards in that case.
        if (DataManager.Instance._oneWeeked.Value == 0)
        {
            Debug.Log(DataManager.Instance.GetSkinUnlock(1));
            if(DataManager.Instance.GetSkinUnlock(1) >= 1)
            {
                UIController.Instance.m_popup.transform.Find("Day7").GetComponent<UISprite>().spriteName = "6_day7_2";
                //선물이 해금된경우 day7를 해금
            }
        }
        else if (DataManager.Instance._oneWeeked.Value == 1)
        {
            //2주차
            UIController.Instance.m_popup.transform.Find("Day1").GetComponent<UISprite>().spriteName = "6_day1_2";
            UIController.Instance.m_popup.transform.Find("Day3").GetComponent<UISprite>().spriteName = "6_day3_2";
            UIController.Instance.m_popup.transform.Find("Day5").GetComponent<UISprite>().spriteName = "6_day5_2";
            UIController.Instance.m_popup.transform.Find("Day7").GetComponent<UISprite>().spriteName = "6_day7_2";

        }


        // Each day button calls the handler with the same name on this component.
        UIController.Instance.m_popup.transform.Find("Day1").GetComponent<UIButtonMessage>().target = this.gameObject;
        UIController.Instance.m_popup.transform.Find("Day1").GetComponent<UIButtonMessage>().functionName = "Day1";
        UIController.Instance.m_popup.transform.Find("Day2").GetComponent<UIButtonMessage>().target = this.gameObject;
        UIController.Instance.m_popup.transform.Find("Day2").GetComponent<UIButtonMessage>().functionName = "Day2";
        UIController.Instance.m_popup.transform.Find("Day3").GetComponent<UIButtonMessage>().target = this.gameObject;
        UIController.Instance.m_popup.transform.Find("Day3").GetComponent<UIButtonMessage>().functionName = "Day3";
        UIController.Instance.m_popup.transform.Find("Day4").GetComponent<UIButtonMessage>().target = this.gameObject;
        UIController.Instance.m_popup.transform.Find("Day4").GetComponent<UIButtonMessage>().functionName = "Day4";
        UIController.Instance.m_popup.transform.Find("Day5").GetComponent<UIButtonMessage>().target = this.gameObject;
        UIController.Instance.m_popup.transform.Find("Day5").GetComponent<UIButtonMessage>().functionName = "Day5";
        UIController.Instance.m_popup.transform.Find("Day6").GetComponent<UIButtonMessage>().target = this.gameObject;
        UIController.Instance.m_popup.transform.Find("Day6").GetComponent<UIButtonMessage>().functionName = "Day6";
        UIController.Instance.m_popup.transform.Find("Day7").GetComponent<UIButtonMessage>().target = this.gameObject;
        UIController.Instance.m_popup.transform.Find("Day7").GetComponent<UIButtonMessage>().functionName = "Day7";

        for (int i = 0; i < AttendanceManager.MAX_ATTENDANCE_DAY; i++)
        {
            // Builds the names "Day1" to "Day7". The builder is cleared at the end of each pass,
            // because otherwise the second name would become "Day1Day2".
            Transform day = UIController.Instance.m_popup.transform.Find(sb.Append("Day").Append(i + 1).ToString());
            // A claimable day gets an enabled collider, the normal button colour and its Get
            // marker. A taken day shows its Block overlay.
            day.GetComponent<Collider>().enabled = AttendanceManager.instance._buttonEnable[i];
            day.GetComponent<UIButton>().UpdateColor(AttendanceManager.instance._buttonEnable[i], true);
            day.Find("Get").gameObject.SetActive(AttendanceManager.instance._buttonEnable[i]);
            day.Find("Block").gameObject.SetActive(AttendanceManager.instance._blockEnable[i]);
            sb.Remove(0, sb.Length);
        }
    }

    /// <summary>
    /// Records a day count of 1, then switches the button to its claimed look. The chained
    /// assignment clears both the shared flag and the collider, and the Block flag is set to true
    /// as it is shown.
    /// </summary>
    void Day1()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        Transform day1 = UIController.Instance.m_popup.transform.Find("Day1");

        AttendanceManager.instance.Attendance(1);
        day1.GetComponent<Collider>().enabled = AttendanceManager.instance._buttonEnable[0] = false;
        day1.GetComponent<UIButton>().UpdateColor(AttendanceManager.instance._buttonEnable[0], true);
        day1.Find("Get").gameObject.SetActive(AttendanceManager.instance._buttonEnable[0]);
        day1.Find("Block").gameObject.SetActive(AttendanceManager.instance._blockEnable[0] = true);

        //아이템 보상
        if (DataManager.Instance._oneWeeked.Value == 1)
        {
            // Week flag 1 pays 2000 rubies and flag 0 pays 1000. Any other value pays nothing.
            DataManager.Instance.haveRuby.Value += 2000;
        }
        else if (DataManager.Instance._oneWeeked.Value == 0)
        {
            DataManager.Instance.haveRuby.Value += 1000;
        }
        Debug.Log("주간 1번");
    }

    /// <summary>
    /// Same flow as Day1 for index 1. The reward is two angry-mode items in every week.
    /// </summary>
    void Day2()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        Transform day2 = UIController.Instance.m_popup.transform.Find("Day2");

        AttendanceManager.instance.Attendance(2);
        day2.GetComponent<Collider>().enabled = AttendanceManager.instance._buttonEnable[1] = false;
        day2.GetComponent<UIButton>().UpdateColor(AttendanceManager.instance._buttonEnable[1], true);
        day2.Find("Get").gameObject.SetActive(AttendanceManager.instance._buttonEnable[1]);
        day2.Find("Block").gameObject.SetActive(AttendanceManager.instance._blockEnable[1] = true);

        //아이템 보상
        DataManager.Instance.angryModeItemCount.Value += 2;
        Debug.Log("주간 2번");
    }

    /// <summary>
    /// Same flow for index 2. It pays 2000 rubies in every week.
    /// </summary>
    void Day3()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        Transform day3 = UIController.Instance.m_popup.transform.Find("Day3");

        AttendanceManager.instance.Attendance(3);
        day3.GetComponent<Collider>().enabled = AttendanceManager.instance._buttonEnable[2] = false;
        day3.GetComponent<UIButton>().UpdateColor(AttendanceManager.instance._buttonEnable[2], true);
        day3.Find("Get").gameObject.SetActive(AttendanceManager.instance._buttonEnable[2]);
        day3.Find("Block").gameObject.SetActive(AttendanceManager.instance._blockEnable[2] = true);

        //아이템 보상
        DataManager.Instance.haveRuby.Value += 2000;
        Debug.Log("주간 3번");
    }

    /// <summary>
    /// Same flow for index 3. The reward is two mammoth power-up items.
    /// </summary>
    void Day4()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        Transform day4 = UIController.Instance.m_popup.transform.Find("Day4");

        AttendanceManager.instance.Attendance(4);
        day4.GetComponent<Collider>().enabled = AttendanceManager.instance._buttonEnable[3]= false;
        day4.GetComponent<UIButton>().UpdateColor(AttendanceManager.instance._buttonEnable[3], true);
        day4.Find("Get").gameObject.SetActive(AttendanceManager.instance._buttonEnable[3]);
        day4.Find("Block").gameObject.SetActive(AttendanceManager.instance._blockEnable[3] = true);

        //아이템 보상
        DataManager.Instance.mammothPowerUpItemCount.Value += 2;
        Debug.Log("주간 4번");
    }

    /// <summary>
    /// Same flow for index 4.
    /// </summary>
    void Day5()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        Transform day5 = UIController.Instance.m_popup.transform.Find("Day5");

        AttendanceManager.instance.Attendance(5);
        day5.GetComponent<Collider>().enabled = AttendanceManager.instance._buttonEnable[4] = false;
        day5.GetComponent<UIButton>().UpdateColor(AttendanceManager.instance._buttonEnable[4], true);
        day5.Find("Get").gameObject.SetActive(AttendanceManager.instance._buttonEnable[4]);
        day5.Find("Block").gameObject.SetActive(AttendanceManager.instance._blockEnable[4] = true);

        //아이템 보상
        if (DataManager.Instance._oneWeeked.Value == 1)
        {
            // Pays 3000 rubies in later weeks and 2000 in the first.
            DataManager.Instance.haveRuby.Value += 3000;
        }
        else if (DataManager.Instance._oneWeeked.Value == 0)
        {
            DataManager.Instance.haveRuby.Value += 2000;
        }
        Debug.Log("주간 5번");
    }
    /// <summary>
    /// Same flow for index 5. The reward is two time-machine items.
    /// </summary>
    void Day6()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        Transform day6 = UIController.Instance.m_popup.transform.Find("Day6");

        AttendanceManager.instance.Attendance(6);
        day6.GetComponent<Collider>().enabled = AttendanceManager.instance._buttonEnable[5] = false;
        day6.GetComponent<UIButton>().UpdateColor(AttendanceManager.instance._buttonEnable[5], true);
        day6.Find("Get").gameObject.SetActive(AttendanceManager.instance._buttonEnable[5]);
        day6.Find("Block").gameObject.SetActive(AttendanceManager.instance._blockEnable[5] = true);

        //아이템 보상
        DataManager.Instance.timeMachineItemCount.Value += 2;
        Debug.Log("주간 6번");
    }

    /// <summary>
    /// Records the seventh day. After this, IsMaxAttendance is true, so the next CheckAttend on a
    /// new day resets the week.
    /// </summary>
    void Day7()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        Transform day7 = UIController.Instance.m_popup.transform.Find("Day7");

        AttendanceManager.instance.Attendance(7);
        day7.GetComponent<Collider>().enabled = AttendanceManager.instance._buttonEnable[6] = false;
        day7.GetComponent<UIButton>().UpdateColor(AttendanceManager.instance._buttonEnable[6], true);
        day7.Find("Get").gameObject.SetActive(AttendanceManager.instance._buttonEnable[6]);
        day7.Find("Block").gameObject.SetActive(AttendanceManager.instance._blockEnable[6] = true);

        //아이템 보상
        if (DataManager.Instance._oneWeeked.Value == 1 || DataManager.Instance.GetSkinUnlock(1) >= 1)
        {
            // Pays 5000 rubies once the week flag is 1 or skin 1 is already unlocked.
            DataManager.Instance.haveRuby.Value += 5000;
        }
        else if (DataManager.Instance._oneWeeked.Value == 0 && DataManager.Instance.GetSkinUnlock(1) == 0)
        {
            // First-week prize: with week flag 0 and skin 1 locked (0), the skin is unlocked
            // instead of paying rubies, and isDay7One is set.
            DataManager.Instance.SetSkinUnlock(1, 1);

            GameManager.Instance.isDay7One = true;
        }
        Debug.Log("주간 7번");
    }

    /// <summary>
    /// Called by name from the option popup's Store button.
    /// </summary>
    public void GoShop()
  {
    StartCoroutine( SwitchSceneShop() );
    SoundManager.Instance.PlayEffect( SoundManager.EEffect.UIClick );
  }

  IEnumerator SwitchSceneShop() {
        UIController.Instance.SA_state = true;
        m_spriteAngryBaba.GetComponent<TweenPosition>().Play(false);
    m_menu.GetComponent<TweenPosition>().Play(false);
    m_pigmentCompany.GetComponent<TweenPosition>().Play(false);
    yield return new WaitForSeconds( m_spriteAngryBabaDuration );
    UIController.Instance.SwitchScene( UIController.EUIScene.Store );
  }

    /// <summary>
    /// Called by name from the option popup's GoAcheiveTest button.
    /// </summary>
    public void GoAcheive()
    {
        StartCoroutine(SwitchSceneAcheive());
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
    }

    IEnumerator SwitchSceneAcheive()
    {
        UIController.Instance.SA_state = false;
        m_spriteAngryBaba.GetComponent<TweenPosition>().Play(false);
        m_menu.GetComponent<TweenPosition>().Play(false);
        m_pigmentCompany.GetComponent<TweenPosition>().Play(false);
        yield return new WaitForSeconds(m_spriteAngryBabaDuration);
        UIController.Instance.SwitchScene(UIController.EUIScene.Store);
    }

    /// <summary>
    /// Called by name from the Sound toggle and reads its new value, where true means mute. Alpha2
    /// is checked for null because it is assigned only in OptionPopUp.
    /// </summary>
    void SoundClick2()
    {
        if (m_soundButton2.value == true)
        {
            if (Alpha2 != null)
            {
                Alpha2.PlayForward();
            }
            SoundManager.Instance.Mute();
        }
        else if (m_soundButton2.value == false)
        {
            if (Alpha2 != null)
            {
                Alpha2.PlayReverse();
            }
            SoundManager.Instance.UnMute();
        }
    }

    /// <summary>
    /// Close handler of the option popup. It releases the Ads button that OptionPopUp registered.
    /// </summary>
    void dummyDelegate(UIPopupState state)
    {
        InputAdsId.instance.DeleteAdsButton(m_optionAds);
    }

    /// <summary>
    /// Close handler of the week popup, which has nothing to undo.
    /// </summary>
    void dummyDelegate1(UIPopupState state)
    {
    }

    /// <summary>
    /// Called by name from the option popup's Ads button. While the manager refuses to show an ad,
    /// it does nothing, not even the click sound.
    /// </summary>
    public void AdsReWard()
    {
        if (AdsManager.instance.CanShowRewardVideo())
        {
            SoundManager.Instance.PlayEffect( SoundManager.EEffect.UIClick );
            // Only shown when the manager allows it; the ReWard callback pays 2000 rubies once
            // the ad was watched.
            AdsManager.instance.ShowRewardAd(ReWard, false);
        }
    }

    public void ClickCreditButton()
    {
        //창에 대한 백버튼 호출시 광고가 함께 뜨나봄 그래서 여기서 호출안되도록 함
        AdsManager.instance.HideBanner();

        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        UIController.Instance.m_popup = NGUITools.AddChild(
             GameObject.Find("Popup Pos"),
             Resources.Load("NGUI UI/Prefeb/UI Popup CREDIT") as GameObject);
    }



    /// <summary>
    /// Opens the privacy policy page with the system's URL handler.
    /// </summary>
    public void ClickPrivacyPolicyButton()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        Application.OpenURL("http://studio.example/customer/privacy.asp");
    }

    public void ClickMoreGameButton()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        Application.OpenURL("http://play.google.com/store/apps/dev?id=DEVELOPER_ID_PLACEHOLDER");
    }

    /// <summary>
    /// Only the subject is percent-escaped, so a space becomes %20, a colon %3A and &amp; becomes
    /// %26. The body is empty.
    /// </summary>
    public void ClickMailButton()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);

        string email = "help@studio.example";
        string subject = "Angry BABA : Hit & Far away";
        string body = string.Empty;
        Application.OpenURL("mailto:" + email + "?subject=" + System.Uri.EscapeDataString(subject) + "&body=" + body);
    }

    public void ClickFacebookButton()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        Application.OpenURL("https://www.facebook.com/examplestudiopage");
    }

    private void OnEnable()
    {
    }

    /// <summary>
    /// Releases the main ads button that SetActivity(true) registered.
    /// </summary>
    void OnDisable()
    {
        InputAdsId.instance.DeleteAdsButton(ads);
    }

    // 영상 광고 초기화 체크
    IEnumerator checkInitReWardVideo()
    {
        // Each frame: full fill when a loaded video can be shown, and the remaining cool-down
        // fraction while one is loaded but cannot be shown yet. Nothing changes while no video is
        // loaded.
        while(true)
        {
            yield return null;
            if(AdsManager.instance.IsLoadedRewardVideo() && AdsManager.instance.CanShowRewardVideo())
            {
                ads.transform.GetChild(0).GetComponent<UISprite>().fillAmount = 1.0f;
            }
            else if(AdsManager.instance.IsLoadedRewardVideo() && !AdsManager.instance.CanShowRewardVideo())
            {
                ads.transform.GetChild(0).GetComponent<UISprite>().fillAmount = AdsManager.instance.GetRemainTimeRate();
            }
        }
    }

    // 팝업에서 사용해야 하는 영상 광고 초기화 체크
    IEnumerator _checkInitReWardVideo(GameObject _ads)
    {
        // Same per-frame update for a given button, except that full fill is set only when the
        // current fill is below 0.
        while (true)
        {
            yield return null;
            if (AdsManager.instance.IsLoadedRewardVideo() && AdsManager.instance.CanShowRewardVideo() && _ads.transform.GetChild(0).GetComponent<UISprite>().fillAmount < 0.0f)
            {
                _ads.transform.GetChild(0).GetComponent<UISprite>().fillAmount = 1.0f;
            }
            else if(AdsManager.instance.IsLoadedRewardVideo() && !AdsManager.instance.CanShowRewardVideo())
            {
                _ads.transform.GetChild(0).GetComponent<UISprite>().fillAmount = AdsManager.instance.GetRemainTimeRate();
            }
        }
    }

    // 영상 광고를 보고 나서 할 일들 구현
    void ReWard(UIPopupState uIPopupState)
    {
        // Callback of ShowRewardAd. Only the SUBMIT state pays 2000 rubies; any other state gives
        // nothing.
        if (uIPopupState == UIPopupState.SUBMIT) DataManager.Instance.haveRuby.Value += 2000;
    }

    // 업적
    public void AboutUs()
    {
        // Passes true to LoginGPGS, while Rank passes false.
        GPGSManager.LoginGPGS(true);
       
    }

    // 리더보드
    public void Rank()
    {
        GPGSManager.LoginGPGS(false);
    }
}
