/*
 * Drives the robot skin's button in the skin panel: a locked skin opens a ruby purchase popup, and
 * an unlocked one becomes the current character. Awake caches the button and the sprite and alpha
 * tween of the child "Background". A routine started on enable waits one frame and then uses them
 * to clear the lock overlay once the skin's unlock level is 1 or more. A confirmed purchase spends
 * rubies, sets the level to 1, has the "Skin Panel" UISkin redraw and save, and destroys
 * BabaManager's m_baba; a ruby shortfall sends the player to the "AP Tap" toggle instead.
 */
using UnityEngine;
using System.Collections;

public class RobotBABACheckboxClick : MonoBehaviour {

	/// <summary>
	/// Parent under which each purchase popup is instantiated.
	/// </summary>
	public GameObject m_popupPos;
	/// <summary>
	/// Shown once the skin's unlock level reaches 1; this class never hides it.
	/// </summary>
	public GameObject PlusImage;
	UIButton button;

	/// <summary>
	/// Lock overlay, hidden by the enable routine when the skin is already unlocked.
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
		// Runs on every enable, so the lock state is read again each time the button is shown.
		this.StartCoroutine ("enableInit");
	}


	IEnumerator enableInit() {
		// Waits one frame, so the check runs after this frame's Start calls, such as UISkin
		// loading the saved levels into DataManager.
		yield return null;

		int charMode = (int)CharMode.CHAR_ROBOT;

		//잠금 상태 파악.
		_Check (charMode);
		
		if (button == null)
		{
			button = this.gameObject.GetComponent<UIButton>();
		}

		// Acts only while the overlay is still visible, so later enables skip the fade setup.
		if (gBackGound.activeSelf.Equals(true) &&  DataManager.Instance.GetSkinUnlock (charMode)>=1) {

			//Alpha 애니멜이션 Enable
			Alpha.enabled = true;		

			//잠금화면 배경 투명하게.
			BackGround.color= new Color(1f,1f,1f,0f);
			gBackGound.SetActive (false);
			// Points the button's color tween at a new empty object, so hover and press tints no
			// longer reach its previous target; each pass creates another GameObject.
			button.tweenTarget = new GameObject();
			Debug.Log ("로봇 잠금");
		}
	}


	/// <summary>
	/// A level of 0 leaves PlusImage as it is.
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


		int charMode = (int)CharMode.CHAR_ROBOT;

		int curPrice = 0;
		// Prices are looked up only below level 5; from level 5 on, curPrice stays 0 and curAP
		// cannot be positive.
		if (DataManager.Instance.GetSkinUnlock (charMode) < 5) {
			curPrice = GameManager.Instance.CharUnLockPrices (charMode, DataManager.Instance.GetSkinUnlock(charMode));
		}

		// A positive curAP is the ruby shortfall: a price of 300 with 120 rubies gives 180, which
		// the shortfall popup shows.
		int curAP = curPrice - DataManager.Instance.haveRuby.Value;

		// An unlocked skin never opens a popup; a click only switches the character, and only if
		// another mode is current.
		if(DataManager.Instance.GetSkinUnlock (charMode) >= 1)
		{
			if(DataManager.Instance.curCharMode.Value != charMode)
			{
				this.gameObject.GetComponent<UIToggle>().value = true;
				DataManager.Instance.curCharMode.Value = charMode;
				Destroy(BabaManager.Instance.m_baba);
			}
		}
		else if(DataManager.Instance.GetSkinUnlock (charMode) == 0 && curAP<=0)
		{
			// Each popup is a new instance of the Ok/Cancel prefab kept in UIController.m_popup;
			// the delegate set last decides what Submit does.
			UIController.Instance.m_popup = NGUITools.AddChild (m_popupPos, Resources.Load ("NGUI UI/Prefeb/UI Popup Ok Cancel") as GameObject);
			UIController.Instance.m_popup.GetComponent<UIPopup> ().titleLabelKey.key ="RobotBABABuyTitle";
			UIController.Instance.m_popup.GetComponent<UIPopup> ().explanationLabel.text = Localization.instance.Get("RobotBABABuyExplan")+Localization.instance.Get("BuyCost")+" " + curPrice;
			UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Buy";
			UIController.Instance.m_popup.GetComponent<UIPopup>().cancelLabelKey.key = "Cancel";
			UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(UpgradeClickDelegate);
		}
		else
		{
			// Reached, for example, at level 0 when the price exceeds the rubies held.
			UIController.Instance.m_popup = NGUITools.AddChild (m_popupPos, Resources.Load ("NGUI UI/Prefeb/UI Popup Ok Cancel") as GameObject);
			UIController.Instance.m_popup.GetComponent<UIPopup> ().titleLabelKey.key ="RobotBABABuyTitle";
			UIController.Instance.m_popup.GetComponent<UIPopup> ().explanationLabel.text = Localization.instance.Get("RobotBABABuyExplan")+Localization.instance.Get("BuyCost")+" " + curPrice + Localization.instance.Get("NeedCost") + " " + curAP;
			UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "GetAP";
			UIController.Instance.m_popup.GetComponent<UIPopup>().cancelLabelKey.key = "Cancel";
			UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(GetPAClickDelegate);
		}
	}
	
	/// <summary>
	/// Plays the click sound and does nothing else.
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
			int curCharMode = (int)CharMode.CHAR_ROBOT;
			// The price is read at the current level before the level is written, so the charge
			// matches the price the popup showed.
			DataManager.Instance.haveRuby.Value -= GameManager.Instance.CharUnLockPrices (curCharMode, DataManager.Instance.GetSkinUnlock(curCharMode));
			// Sets the level to exactly 1 instead of adding one to it.
			DataManager.Instance.SetSkinUnlock(curCharMode, 1);
			// Redraws every skin's labels and writes all levels to PlayerPrefs under "SkinUnlock".
			GameObject.Find("Skin Panel").GetComponent<UISkin>().SaveSkinUnlockState();
			this.gameObject.GetComponent<UIToggle>().value = true;
			DataManager.Instance.curCharMode.Value = curCharMode;
			Alpha.PlayForward();
			button.tweenTarget = new GameObject();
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
			// Opens the AP tab by turning on its toggle.
			GameObject.Find ("AP Tap").GetComponent<UIToggle> ().value = true;
		}
	}
}
