/*
 * Handles the Santa skin button: it selects the skin when it is owned and offers a ruby purchase
 * when it is not. Awake finds the button and the "Background" child's sprite and TweenAlpha. Each
 * enable starts a routine that waits a frame, shows PlusImage for an owned skin and removes the
 * lock overlay once. Submitting the buy popup charges the level-0 price, stores level 1, saves
 * through the "Skin Panel" UISkin, makes Santa the current character and destroys BabaManager's
 * m_baba. When rubies are short, the popup leads to the "AP Tap" toggle.
 */
using UnityEngine;
using System.Collections;

public class SantaBABACheckboxClick : MonoBehaviour {

	/// <summary>
	/// Anchor object that new popups are added under.
	/// </summary>
	public GameObject m_popupPos;
	/// <summary>
	/// Marker made visible for an owned skin; never switched off here.
	/// </summary>
	public GameObject PlusImage;
	UIButton button;

	/// <summary>
	/// Lock cover object; deactivated once the skin is found to be owned.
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
		// Started on every enable, so the panel reflects purchases made while it was hidden.
		this.StartCoroutine ("enableInit");
	}
	
	
	IEnumerator enableInit() {
		// Delays one frame so the unlock levels read below are the ones set during this frame's
		// Start calls.
		yield return null;
		int charMode = (int)CharMode.CHAR_SANTA; //산타 인덱스 = 3;
		
		//잠금 상태 파악.
		_Check (charMode);
		
		if (button == null)
		{
			button = this.gameObject.GetComponent<UIButton>();
		}
		
		// Both conditions are needed: a skin that is already uncovered or still locked skips this
		// block.
		if (gBackGound.activeSelf.Equals(true) &&  DataManager.Instance.GetSkinUnlock (charMode)>=1) {
			
			//Alpha 애니멜이션 Enable
			Alpha.enabled = true;		
			
			//잠금화면 배경 투명하게.
			BackGround.color= new Color(1f,1f,1f,0f);
			gBackGound.SetActive (false);
			// Replaces the tween target with a fresh empty object; the button's hover and press
			// colors then tint that object, and every run creates another one.
			button.tweenTarget = new GameObject();
			Debug.Log ("산타 잠금");
		}
	}
	
	
	/// <summary>
	/// Does nothing for level 0 or when PlusImage is already active.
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


		int curCharMode = (int)CharMode.CHAR_SANTA; //산타 인덱스 = 3;

		int curPrice = 0;
		// From level 5 upward no price is fetched and curPrice stays 0.
		if (DataManager.Instance.GetSkinUnlock (curCharMode) < 5) {
			curPrice = GameManager.Instance.CharUnLockPrices (curCharMode, DataManager.Instance.GetSkinUnlock(curCharMode));
		}

		// Price minus rubies held: 500 against 650 rubies gives -150, which counts as affordable.
		int curAP = curPrice - DataManager.Instance.haveRuby.Value;

		// An owned skin skips all popups; the click only selects it when another mode is current.
		if(DataManager.Instance.GetSkinUnlock (curCharMode) >= 1)
		{
			if(DataManager.Instance.curCharMode.Value != curCharMode)
			{
				this.gameObject.GetComponent<UIToggle>().value = true;
				DataManager.Instance.curCharMode.Value = curCharMode;
				// Removes the character object that belonged to the previously selected mode.
				Destroy(BabaManager.Instance.m_baba);
			}
		}
		else if(DataManager.Instance.GetSkinUnlock (curCharMode) == 0 && curAP<=0)
		{
			// Opens the Ok/Cancel prefab; Submit goes to UpgradeClickDelegate.
			UIController.Instance.m_popup = NGUITools.AddChild (m_popupPos, Resources.Load ("NGUI UI/Prefeb/UI Popup Ok Cancel") as GameObject);
			UIController.Instance.m_popup.GetComponent<UIPopup> ().titleLabelKey.key = "SantaBABABuyTitle";
			UIController.Instance.m_popup.GetComponent<UIPopup> ().explanationLabel.text = Localization.instance.Get("SantaBABABuyExplan")+Localization.instance.Get("BuyCost")+" " + curPrice;
			UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Buy";
			UIController.Instance.m_popup.GetComponent<UIPopup>().cancelLabelKey.key = "Cancel";
			UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(UpgradeClickDelegate);
		}
		else
		{
			// Fallback branch, for example level 0 with a price above the rubies held; the text
			// adds the missing amount.
			UIController.Instance.m_popup = NGUITools.AddChild (m_popupPos, Resources.Load ("NGUI UI/Prefeb/UI Popup Ok Cancel") as GameObject);
			UIController.Instance.m_popup.GetComponent<UIPopup> ().titleLabelKey.key = "SantaBABABuyTitle";
			UIController.Instance.m_popup.GetComponent<UIPopup> ().explanationLabel.text = Localization.instance.Get("SantaBABABuyExplan")+Localization.instance.Get("BuyCost")+" " + curPrice + Localization.instance.Get("NeedCost") + " " + curAP;
			UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "GetAP";
			UIController.Instance.m_popup.GetComponent<UIPopup>().cancelLabelKey.key = "Cancel";
			UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(GetPAClickDelegate);
		}
	}
	
	/// <summary>
	/// Only a click sound.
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
			int curCharMode = (int)CharMode.CHAR_SANTA; //산타 인덱스 = 3;
			// Charges the price for the level stored now, before it changes, so the amount equals
			// the one shown.
			DataManager.Instance.haveRuby.Value -= GameManager.Instance.CharUnLockPrices (curCharMode, DataManager.Instance.GetSkinUnlock(curCharMode));
			// Always writes level 1; this script does not raise the level beyond that.
			DataManager.Instance.SetSkinUnlock(curCharMode, 1);
			// Found by object name; redraws the whole panel and persists every level.
			GameObject.Find("Skin Panel").GetComponent<UISkin>().SaveSkinUnlockState();
			this.gameObject.GetComponent<UIToggle>().value = true;
			DataManager.Instance.curCharMode.Value = curCharMode;
			// Plays the cached fade on the lock background.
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
			// Moves the player to the AP tab via its toggle.
			GameObject.Find ("AP Tap").GetComponent<UIToggle> ().value = true;
		}
	}

}
