/*
 * Controls the zombie skin's checkbox button, choosing between selecting the owned skin and
 * selling it for rubies. References to the button, the "Background" sprite and its TweenAlpha are
 * taken in Awake. On every enable, a routine waits one frame and then shows PlusImage and hides
 * the lock overlay when the zombie level is at least 1. A clicked buy popup, on Submit, deducts
 * the level-0 price, records level 1, has the "Skin Panel" UISkin redraw and save, and makes the
 * zombie current by destroying BabaManager's m_baba. Without enough rubies, the popup points to
 * the "AP Tap" toggle.
 */
using UnityEngine;
using System.Collections;

public class ZombieBABACheckboxClick : MonoBehaviour {

	/// <summary>
	/// Popups are created as children of this object.
	/// </summary>
	public GameObject m_popupPos;
	/// <summary>
	/// Activated when the skin is owned; this script never deactivates it.
	/// </summary>
	public GameObject PlusImage;
	UIButton button;
	
	/// <summary>
	/// Overlay covering a locked skin; turned off once ownership is seen.
	/// </summary>
	public GameObject gBackGound;
	UISprite BackGround;
	TweenAlpha Alpha;
	
	void Awake () {
		if (button == null)
		{
			button = this.gameObject.GetComponent<UIButton>();
		}
		
		if(BackGround == null)
		{
			BackGround = this.gameObject.transform.Find("Background").gameObject.GetComponent<UISprite>();
		}

		if(Alpha == null)
		{
			Alpha = this.gameObject.transform.Find("Background").gameObject.GetComponent<TweenAlpha>();
		}
	}
	
	
	void OnEnable(){
		// Restarts the check each time the object becomes active.
		this.StartCoroutine ("enableInit");
	}
	
	
	IEnumerator enableInit() {
		// Yields once, so unlock levels set by this frame's Start calls, such as UISkin's load,
		// are visible below.
		yield return null;

		int charMode = (int)CharMode.CHAR_ZOMBIE;  //좀비 인덱스

		//잠금 상태 파악.
		_Check (charMode);
		
		if (button == null)
		{
			button = this.gameObject.GetComponent<UIButton>();
		}
		
		// Requires the overlay to still be shown, so a second enable after unlocking does nothing
		// here.
		if (gBackGound.activeSelf.Equals(true) &&  DataManager.Instance.GetSkinUnlock (charMode)>=1) {
			
			//Alpha 애니멜이션 Enable
			Alpha.enabled = true;		
			
			//잠금화면 배경 투명하게.
			BackGround.color= new Color(1f,1f,1f,0f);
			gBackGound.SetActive (false);
			// The button's color tween now drives a new empty GameObject instead of its earlier
			// target; another object is created on each pass.
			button.tweenTarget = new GameObject();
			Debug.Log ("좀비 잠금");
		}
	}
	
	
	/// <summary>
	/// Leaves PlusImage untouched at level 0 or when it is already showing.
	/// </summary>
	void _Check(int charMode){
		
		if (DataManager.Instance.GetSkinUnlock (charMode) >= 1) {
			if (PlusImage.activeSelf.Equals (false)) {
				PlusImage.SetActive (true);
			}	
		}
	}
	
	void OnClick () {
		SoundManager.Instance.PlayEffect  (SoundManager.EEffect.UIClick);


		int charMode = (int)CharMode.CHAR_ZOMBIE;  //좀비 인덱스

		int curPrice = 0;
		//비정상 금액 이상 정상화
		if (DataManager.Instance.GetSkinUnlock (charMode) < 5) {
			// Only levels below 5 look up a price; higher levels keep curPrice at 0, so curAP is
			// never a shortfall there.
			curPrice = GameManager.Instance.CharUnLockPrices (charMode, DataManager.Instance.GetSkinUnlock(charMode));
		}

		// Positive values are the missing rubies: a price of 400 with 100 rubies gives 300.
		int curAP = curPrice - DataManager.Instance.haveRuby.Value;
		
		// Owned skins bypass the popups; the click only changes curCharMode when it differs.
		if(DataManager.Instance.GetSkinUnlock (charMode) >= 1)
		{
			if(DataManager.Instance.curCharMode.Value != charMode)
			{
				this.gameObject.GetComponent<UIToggle>().value = true;
				DataManager.Instance.curCharMode.Value = charMode;
				
				
				//파괴 후 다시 생성. 바바 갈아 치우기.
				Destroy(BabaManager.Instance.m_baba);
			}
		}
		//구매 미완료 상태 일 때 
		else if(DataManager.Instance.GetSkinUnlock (charMode) == 0 && curAP <= 0)
		{

			//팝업창 요청
			UIController.Instance.m_popup = NGUITools.AddChild (m_popupPos, Resources.Load ("NGUI UI/Prefeb/UI Popup Ok Cancel") as GameObject);
			// The popup returned by AddChild is reached through UIController.m_popup for each
			// setting.
			UIController.Instance.m_popup.GetComponent<UIPopup> ().titleLabelKey.key ="ZombieBABABuyTitle";
			UIController.Instance.m_popup.GetComponent<UIPopup> ().explanationLabel.text = Localization.instance.Get("ZombieBABABuyExplan")+Localization.instance.Get("BuyCost")+" " + curPrice;
			UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Buy";
			UIController.Instance.m_popup.GetComponent<UIPopup>().cancelLabelKey.key = "Cancel";
			
			//팝업의 버튼 핸들러.
			UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(UpgradeClickDelegate);
		}
		else
		{
			//팝업창 요청
			UIController.Instance.m_popup = NGUITools.AddChild (m_popupPos, Resources.Load ("NGUI UI/Prefeb/UI Popup Ok Cancel") as GameObject);
			UIController.Instance.m_popup.GetComponent<UIPopup> ().titleLabelKey.key ="ZombieBABABuyTitle";
			// The text appends the shortfall after the price, e.g. " 300" for the example above.
			UIController.Instance.m_popup.GetComponent<UIPopup> ().explanationLabel.text = Localization.instance.Get("ZombieBABABuyExplan")+Localization.instance.Get("BuyCost")+" " + curPrice  + Localization.instance.Get("NeedCost") + " " + curAP;
			UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "GetAP";
			UIController.Instance.m_popup.GetComponent<UIPopup>().cancelLabelKey.key = "Cancel";
			UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(GetPAClickDelegate);
		}
	}
	
	/// <summary>
	/// Plays the click sound; no other effect.
	/// </summary>
	private void OkClickDelegate(UIPopupState state)
	{
		SoundManager.Instance.PlayEffect  (SoundManager.EEffect.UIClick);
	}
	
	/// <summary>
	/// 업그레이드 가능 여부 Popup 함수.
	/// </summary>
	/// <param name="state">State.</param>
	private void UpgradeClickDelegate(UIPopupState state)
	{
		SoundManager.Instance.PlayEffect  (SoundManager.EEffect.UIClick);
		if(state == UIPopupState.UIPopupStateSubmit)
		{
			int curCharMode = (int)CharMode.CHAR_ZOMBIE;  //좀비 인덱스
			// Reads the level-0 price before SetSkinUnlock changes the level, so the deduction
			// equals the price shown.
			DataManager.Instance.haveRuby.Value -= GameManager.Instance.CharUnLockPrices (curCharMode, DataManager.Instance.GetSkinUnlock(curCharMode));
			// Stores level 1 directly rather than incrementing the level.
			DataManager.Instance.SetSkinUnlock(curCharMode, 1);
			
			// The panel is located by name; its refresh rewrites all labels and the saved
			// "SkinUnlock" string.
			GameObject.Find("Skin Panel").GetComponent<UISkin>().SaveSkinUnlockState();
			this.gameObject.GetComponent<UIToggle>().value = true;
			DataManager.Instance.curCharMode.Value = curCharMode;
			// Starts the cached fade on the lock background.
			Alpha.PlayForward();
			button.tweenTarget = new GameObject();
			// Shows PlusImage now that the level is 1.
			_Check (curCharMode);
			Destroy(BabaManager.Instance.m_baba);
		}
	}
	
	
	
	/// <summary>
	/// AP 팝업창 클릭 함수
	/// </summary>
	/// <param name="state">State.</param>
	private void GetPAClickDelegate(UIPopupState state)
	{
		SoundManager.Instance.PlayEffect  (SoundManager.EEffect.UIClick);
		if (state == UIPopupState.UIPopupStateSubmit) {
			// The AP tab opens when its toggle is turned on.
			GameObject.Find ("AP Tap").GetComponent<UIToggle> ().value = true;
		}
	}
}
