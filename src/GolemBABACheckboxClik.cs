/*
 * Runs the golem character's slot in the skin panel: it selects the golem once unlocked and
 * otherwise offers to buy it or to get more rubies. Awake caches the button and the Background
 * child's sprite and alpha tween. Each enable starts a coroutine that, one frame later, shows the
 * plus image and removes the locked background if the golem is unlocked. OnClick builds a popup
 * from the unlock price and ruby balance. When a purchase is confirmed, UpgradeClickDelegate
 * subtracts the price, sets the unlock level to 1, selects the golem and destroys the current
 * m_baba.
 */
using System.Collections;
using UnityEngine;

public class GolemBABACheckboxClik : MonoBehaviour {
    /// <summary>
    /// Parent for the popup prefab instantiated in OnClick.
    /// </summary>
    public GameObject m_popupPos;

    /// <summary>
    /// Shown by _Check after unlock; this class never hides it.
    /// </summary>
    public GameObject PlusImage;

    UIButton button;

    /// <summary>
    /// 백그라운드 조정
    /// </summary>
    public GameObject gBackGound;
    /// <summary>
    /// Both are taken from the child named Background; Awake throws if that child is absent.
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
        // Restarts the check coroutine on every enable.
        StartCoroutine("enableInit");
    }

    IEnumerator enableInit() {
        // The unlock checks and UI changes wait one frame.
        yield return null;

        int charMode = (int)CharMode.CHAR_GOLEM;   // 골램 바보

        _Check(charMode);

        if (button == null) {
            button = GetComponent<UIButton>();
        }

        // 백그라운드 조정
        if (gBackGound.activeSelf.Equals(true) && DataManager.Instance.GetSkinUnlock(charMode) >= 1) {
            // Requires the locked background to still be active and the golem to be unlocked. It
            // then enables the fade, makes the sprite transparent and hides the locked background.
            Alpha.enabled = true;
            BackGround.color = new Color(1f, 1f, 1f, 0);
            gBackGound.SetActive(false);
            // Points the button's tweens at a new empty object, so they leave the old target's
            // colour alone.
            button.tweenTarget = new GameObject();
            Debug.Log("골램 잠금");
        }
    }

    void _Check(int charMode) {
        // 이미 언락된 바보면 플러스 이미지 표시
        if (DataManager.Instance.GetSkinUnlock(charMode) >= 1) {

            // Level 0 leaves the plus image untouched.
            if (PlusImage.activeSelf.Equals(false)) {
                PlusImage.SetActive(true);
            }
        }
    }

    void OnClick() {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        int charMode = (int)CharMode.CHAR_GOLEM;   // 골램 바보

        int fixedPrice = 0; // 고정된 가격을 담은 변수
        int costRuby = 0; // 비용을 낸 후 필요한 잔액

        // At level 5 or more no price is looked up and fixedPrice remains 0.
        if (DataManager.Instance.GetSkinUnlock(charMode) < 5) {
            fixedPrice = GameManager.Instance.CharUnLockPrices(charMode, DataManager.Instance.GetSkinUnlock(charMode));
        }
        // The shortfall in rubies: for example, price 200 with 50 rubies gives 150 and the
        // get-rubies popup, while price 200 with 200 rubies gives 0 and the Buy popup.
        costRuby = fixedPrice - DataManager.Instance.haveRuby.Value;

        // 선택된 바보로 교체
        if (DataManager.Instance.GetSkinUnlock(charMode) >= 1) {
            // An already selected golem ignores the click.
            if (DataManager.Instance.curCharMode.Value != charMode) {
                gameObject.GetComponent<UIToggle>().value = true;
                DataManager.Instance.curCharMode.Value = charMode;

                // 사용하고 있더라면(활성화되어 있으면) 파괴해서 바보가 바뀌게끔. 여기서 바보가 바뀌기 때문에 선택하면 여러번 바꿔야 되는 버그를 바꿀 수 있다
                Destroy(BabaManager.Instance.m_baba);
            }
        }

        // Ap가 충분할 경우
        else if (DataManager.Instance.GetSkinUnlock(charMode) == 0 && costRuby <= 0) {
            // Unlock level 0 and enough rubies: a Buy popup goes into UIController's shared
            // m_popup, with Submit wired to UpgradeClickDelegate.
            UIController.Instance.m_popup = NGUITools.AddChild(m_popupPos, Resources.Load("NGUI UI/Prefeb/UI Popup Ok Cancel") as GameObject);
            UIController.Instance.m_popup.GetComponent<UIPopup>().titleLabelKey.key = "GolemBABABuyTitle";
            UIController.Instance.m_popup.GetComponent<UIPopup>().explanationLabel.text = Localization.instance.Get("GolemBABABuyExplan") + Localization.instance.Get("BuyCost") + " " + fixedPrice;
            UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Buy";
            UIController.Instance.m_popup.GetComponent<UIPopup>().cancelLabelKey.key = "Cancel";
            UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(UpgradeClickDelegate);
        }
            // Ap가 부족할 경우 Ap 받기 팝업
        else {
            // Otherwise, for instance at level 0 with too few rubies, the text adds the missing
            // amount and Submit leads to GetPAClickDelegate.
            UIController.Instance.m_popup = NGUITools.AddChild(m_popupPos, Resources.Load("NGUI UI/Prefeb/UI Popup Ok Cancel") as GameObject);
            UIController.Instance.m_popup.GetComponent<UIPopup>().titleLabelKey.key = "GolemBABABuyTitle";
            UIController.Instance.m_popup.GetComponent<UIPopup>().explanationLabel.text = Localization.instance.Get("GolemBABABuyExplan") + Localization.instance.Get("BuyCost") + " " + fixedPrice + Localization.instance.Get("NeedCost") + " " + costRuby;
            UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "GetAP";
            UIController.Instance.m_popup.GetComponent<UIPopup>().cancelLabelKey.key = "Cancel";
            UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(GetPAClickDelegate);
        }

    }

    /// <summary>
    /// Click sound only, for any state.
    /// </summary>
    void OkClickDelegate(UIPopupState state) {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
    }

    // 바보 업그레이드(언락)
    void UpgradeClickDelegate(UIPopupState state) {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        // Anything other than Submit only plays the sound.
        if (state == UIPopupState.Submit) {
            int charMode = (int)CharMode.CHAR_GOLEM;
            // The charge is read before the level becomes 1, so it matches the price quoted in the
            // popup.
            DataManager.Instance.haveRuby.Value -= GameManager.Instance.CharUnLockPrices(charMode, DataManager.Instance.GetSkinUnlock(charMode));
            DataManager.Instance.SetSkinUnlock(charMode, 1);

            // 해금했으면 UI 상태 저장
            GameObject.Find("Skin Panel").GetComponent<UISkin>().SaveSkinUnlockState();

            // 선택된 바보로 교체
            gameObject.GetComponent<UIToggle>().value = true;
            DataManager.Instance.curCharMode.Value = charMode;

            // 백그라운드 조정
            Alpha.PlayForward();
            // Fades the Background and retargets the button's tweens the same way enableInit does
            // for an unlocked slot.
            button.tweenTarget = new GameObject();

            // 체크박스 조정
            _Check(charMode);

            // 사용하고 있더라면(활성화되어 있으면) 파괴해서 바보가 바뀌게끔. 여기서 바보가 바뀌기 때문에 선택하면 여러번 바꿔야 되는 버그를 바꿀 수 있다
            Destroy(BabaManager.Instance.m_baba);
        }
    }

    /// <summary>
    /// Submit switches to the ruby tab by enabling the toggle on the object named AP Tap.
    /// </summary>
    void GetPAClickDelegate(UIPopupState state) {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        if (state == UIPopupState.Submit) {
            GameObject.Find("AP Tap").GetComponent<UIToggle>().value = true;
        }
    }
}
