/*
 * Runs the panda character's slot in the skin panel: a click selects the panda if it is unlocked,
 * or opens a buy or get-rubies popup if it is not. Awake caches the button and the sprite and
 * alpha tween of the Background child. After each enable, a coroutine waits a frame, then shows
 * the plus image and removes the locked background if the unlock level is 1 or more. OnClick
 * chooses the popup by comparing the unlock price with the ruby balance. A confirmed buy in
 * UpgradeClickDelegate pays, records unlock level 1, selects the panda and destroys BabaManager's
 * current m_baba.
 */
using System.Collections;
using UnityEngine;

public class PandaBABACheckboxClick : MonoBehaviour {
    /// <summary>
    /// Popups from OnClick are added as children of this object.
    /// </summary>
    public GameObject m_popupPos;

    /// <summary>
    /// _Check activates it when the panda is unlocked; it is not hidden again here.
    /// </summary>
    public GameObject PlusImage;

    UIButton button;

    /// <summary>
    /// 백그라운드 조정
    /// </summary>
    public GameObject gBackGound;
    /// <summary>
    /// Found under the child named Background; Awake fails with a null reference if that child is
    /// missing.
    /// </summary>
    UISprite BackGround;
    TweenAlpha Alpha;

    void Awake() {
        if (button == null) {
            button = gameObject.GetComponent<UIButton>();
        }


        // 백그라운드 조정
        if (BackGround == null) {
            BackGround = gameObject.transform.Find("Background").gameObject.GetComponent<UISprite>();
        }
        if (Alpha == null) {
            Alpha = gameObject.transform.Find("Background").gameObject.GetComponent<TweenAlpha>();
        }

    }

    void OnEnable() {
        // Runs the check coroutine again on every enable.
        StartCoroutine("enableInit");
    }

    IEnumerator enableInit() {
        // Holds the checks back by one frame.
        yield return null;

        int charMode = (int)CharMode.CHAR_PANDA;   // 판다 바보

        _Check(charMode);

        if (button == null) {
            button = GetComponent<UIButton>();
        }

        // 백그라운드 조정
        if (gBackGound.activeSelf.Equals(true) && DataManager.Instance.GetSkinUnlock(charMode) >= 1) {
            // Applies only while the locked background is active and the panda is unlocked. It
            // turns on the fade, sets the sprite's alpha to 0 and hides the locked background.
            Alpha.enabled = true;
            BackGround.color = new Color(1f, 1f, 1f, 0);
            gBackGound.SetActive(false);
            // The button's state tweens now act on a new empty object, no longer on their earlier
            // target.
            button.tweenTarget = new GameObject();
            Debug.Log("판다 잠금");
        }
    }

    void _Check(int charMode) {
        // 이미 언락된 바보면 플러스 이미지 표시
        if (DataManager.Instance.GetSkinUnlock(charMode) >= 1) {

            // Does nothing while the panda is still locked.
            if (PlusImage.activeSelf.Equals(false)) {
                PlusImage.SetActive(true);
            }
        }
    }

    void OnClick() {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        int charMode = (int)CharMode.CHAR_PANDA;   // 판다 바보

        int fixedPrice = 0; // 고정된 가격을 담은 변수
        int costRuby = 0; // 비용을 낸 후 필요한 잔액

        // No price is fetched from level 5 upward, so fixedPrice stays 0 there.
        if (DataManager.Instance.GetSkinUnlock(charMode) < 5) {
            fixedPrice = GameManager.Instance.CharUnLockPrices(charMode, DataManager.Instance.GetSkinUnlock(charMode));
        }
        // Example: a price of 500 with 800 rubies gives -300 and the Buy popup; with 450 rubies it
        // gives 50 and the popup showing 50 after NeedCost.
        costRuby = fixedPrice - DataManager.Instance.haveRuby.Value;

        // 선택된 바보로 교체
        if (DataManager.Instance.GetSkinUnlock(charMode) >= 1) {
            // Re-clicking the panda while it is selected changes nothing.
            if (DataManager.Instance.curCharMode.Value != charMode) {
                gameObject.GetComponent<UIToggle>().value = true;
                DataManager.Instance.curCharMode.Value = charMode;

                // 사용하고 있더라면(활성화되어 있으면) 파괴해서 바보가 바뀌게끔. 여기서 바보가 바뀌기 때문에 선택하면 여러번 바꿔야 되는 버그를 바꿀 수 있다
                Destroy(BabaManager.Instance.m_baba);
            }
        }

        // Ap가 충분할 경우
        else if (DataManager.Instance.GetSkinUnlock(charMode) == 0 && costRuby <= 0) {
            // Level 0 with the price covered opens a Buy popup in UIController's shared m_popup
            // slot, and Submit calls UpgradeClickDelegate.
            UIController.Instance.m_popup = NGUITools.AddChild(m_popupPos, Resources.Load("NGUI UI/Prefeb/UI Popup Ok Cancel") as GameObject);
            UIController.Instance.m_popup.GetComponent<UIPopup>().titleLabelKey.key = "PandaBABABuyTitle";
            UIController.Instance.m_popup.GetComponent<UIPopup>().explanationLabel.text = Localization.instance.Get("PandaBABABuyExplan") + Localization.instance.Get("BuyCost") + " " + fixedPrice;
            UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Buy";
            UIController.Instance.m_popup.GetComponent<UIPopup>().cancelLabelKey.key = "Cancel";
            UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(UpgradeClickDelegate);
        }
            // Ap가 부족할 경우 Ap 받기 팝업
        else {
            // Any other case, such as level 0 and too few rubies, shows the price and the
            // shortfall, with Submit calling GetPAClickDelegate.
            UIController.Instance.m_popup = NGUITools.AddChild(m_popupPos, Resources.Load("NGUI UI/Prefeb/UI Popup Ok Cancel") as GameObject);
            UIController.Instance.m_popup.GetComponent<UIPopup>().titleLabelKey.key = "PandaBABABuyTitle";
            UIController.Instance.m_popup.GetComponent<UIPopup>().explanationLabel.text = Localization.instance.Get("PandaBABABuyExplan") + Localization.instance.Get("BuyCost") + " " + fixedPrice + Localization.instance.Get("NeedCost") + " " + costRuby;
            UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "GetAP";
            UIController.Instance.m_popup.GetComponent<UIPopup>().cancelLabelKey.key = "Cancel";
            UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(GetPAClickDelegate);
        }

    }

    /// <summary>
    /// Plays the click sound and nothing else.
    /// </summary>
    void OkClickDelegate(UIPopupState state) {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
    }

    // 바보 업그레이드(언락)
    void UpgradeClickDelegate(UIPopupState state) {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        // Cancel spends nothing; it only plays the sound.
        if (state == UIPopupState.Submit) {
            int charMode = (int)CharMode.CHAR_PANDA;
            // The price is looked up before SetSkinUnlock moves the level to 1, so it matches the
            // price shown in the popup.
            DataManager.Instance.haveRuby.Value -= GameManager.Instance.CharUnLockPrices(charMode, DataManager.Instance.GetSkinUnlock(charMode));
            DataManager.Instance.SetSkinUnlock(charMode, 1);

            // 해금했으면 UI 상태 저장
            GameObject.Find("Skin Panel").GetComponent<UISkin>().SaveSkinUnlockState();

            // 선택된 바보로 교체
            gameObject.GetComponent<UIToggle>().value = true;
            DataManager.Instance.curCharMode.Value = charMode;

            // 백그라운드 조정
            Alpha.PlayForward();
            // Mirrors enableInit's handling of an unlocked slot: the Background fades and the
            // button's tweens are moved to an empty object.
            button.tweenTarget = new GameObject();

            // 체크박스 조정
            _Check(charMode);

            // 사용하고 있더라면(활성화되어 있으면) 파괴해서 바보가 바뀌게끔. 여기서 바보가 바뀌기 때문에 선택하면 여러번 바꿔야 되는 버그를 바꿀 수 있다
            Destroy(BabaManager.Instance.m_baba);
        }
    }

    /// <summary>
    /// Submit opens the ruby tab through the toggle on the object named AP Tap.
    /// </summary>
    void GetPAClickDelegate(UIPopupState state) {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        if (state == UIPopupState.Submit) {
            GameObject.Find("AP Tap").GetComponent<UIToggle>().value = true;
        }
    }
}
