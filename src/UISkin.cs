/*
 * Builds the skin list panel: each skin's name, level, next price and stat bonuses, with all
 * unlock levels stored in PlayerPrefs as one comma-separated string under "SkinUnlock". Start
 * caches the managers and runs Initalize, which seeds that key from DataManager if it is absent,
 * loads it back into DataManager and redraws through SaveSkinUnlockState, so loading and saving
 * share one refresh path. The seven OnClick handlers pass a skin index to ClickSkin, which stores
 * it in m_charMode and opens a buy, upgrade or shortfall popup. On Submit, the upgrade delegate
 * reads m_charMode to charge rubies, raise that skin's level by one, redraw and switch the current
 * character.
 */
using UnityEngine;
using System;
public class UISkin : MonoBehaviour 
{
	/// <summary>
	/// 스킨리스트의 배열.
	/// </summary>
	public GameObject[] m_skins;

	/// <summary>
	/// 팝업 위치앵커
	/// </summary>
	public GameObject m_popupPos;

	/// <summary>
	/// 스킨 선택 페널에서 스킨 카메라 움직임 제어하는 변수
	/// </summary>
	public UIDraggableCamera DragSkinCamera;



	//언어 리소스
	Localization localization;
	//기초 데이터 매니저
	DataManager m_dataManager;
	/// <summary>
	/// Skin index from the latest ClickSkin; UpgradeClickDelegate acts on whatever it holds when
	/// Submit is pressed.
	/// </summary>
	int m_charMode;

	/// <summary>
	/// 하나의 스킨이 가질수 있는 최대 레벨값
	/// </summary>
	private int _skinMaxLevel;

	// Use this for initialization
	void Start () {

		localization = Localization.instance;

		m_dataManager = DataManager.Instance;

		Initalize();
	}

	/// <summary>
	/// 7일차 일 시, 로봇 스킨 이상 해결 코드.
	/// </summary>
	void OnEnable(){
		// OnEnable can run before Start, so this call may reach SaveSkinUnlockState before
		// m_dataManager is cached; that method fetches it itself.
		if (DataManager.Instance._oneWeeked.Value == 0 && GameManager.Instance.isDay7One == true) {
			// The flag is cleared before the refresh, so each raised flag causes one refresh.
			GameManager.Instance.isDay7One = false;
			SaveSkinUnlockState();
		}
	}

	/// <summary>
	/// 스킨매니저 초기화
	/// </summary>
	private void Initalize()
	{
		// On first run this stores DataManager's current levels, so the load below always finds
		// the key.
		if(!PlayerPrefs.HasKey ("SkinUnlock") ){
			SaveSkinUnlockState();
		}

		m_dataManager = DataManager.Instance;

		//현재 스킨 상황 표시
		LoadSkinUnlockState();



		//바바들 이름 표시 
		for(int i = 0 ; i < m_skins.Length; i++)
		{
			// Keys are "CharactorName" plus the index, e.g. "CharactorName3" for the fourth entry.
			m_skins[i].transform.Find("Name").GetComponent<UILabel>().text = Localization.instance.Get("CharactorName"+i);
		}

		// curCharMode serves as an index into m_skins, so it must lie between 0 and m_skins.Length
		// - 1.
		m_skins[DataManager.Instance.curCharMode.Value].GetComponent<UIToggle>().value = true;
	}



	/// <summary>
	///  스킨들의 버튼 초기화 하는 함수.
	/// </summary>
	public void SaveSkinUnlockState()
	{
		// Levels are joined with commas and no trailing comma: levels 1, 0 and 3 give "1,0,3".
		string str = string.Empty;
		string skinStatus = string.Empty; //skin에 대한 능력치 표시 

		// The max level is the number of price columns in the 2D price table; 5 columns allow
		// levels up to 5.
		_skinMaxLevel = GameManager.Instance.aCharUnLockPrices.GetLength (1);


		// Covers calls that come through OnEnable or from other scripts before Start has run.
		if(m_dataManager == null) {
			m_dataManager = DataManager.Instance;
		}

		//보여지는 버튼을 초기화한다.
		for(int i = 0; i < m_skins.Length; i++)
		{
			str += DataManager.Instance.GetSkinUnlock(i);
			if(i<m_skins.Length-1)
				str += ",";

			//비었을때.
			if(m_dataManager.GetSkinUnlock(i)==0)
			{
				// Level 0 shows a blank label rather than a number.
				m_skins[i].transform.Find("Level Label").GetComponent<UILabel>().text = " ";
			}	
			//맥스일때.
			else if(m_dataManager.GetSkinUnlock(i)== _skinMaxLevel)
			{
				m_skins[i].transform.Find("Level Label").GetComponent<UILabel>().text = Localization.instance.Get("MaxLevel");
			}			
			else {
				// With a max of 5 at level 2, the label reads the LevelBack text followed by " 2 /
				// 5".
				m_skins[i].transform.Find("Level Label").GetComponent<UILabel>().text = Localization.instance.Get("LevelBack")+" " + DataManager.Instance.GetSkinUnlock(i) +" / "+_skinMaxLevel;
			}
			
			
			if(m_dataManager.GetSkinUnlock(i) >= 1)
			{
				// The Unlock cover is only ever hidden here; a level going back to 0 does not show
				// it again.
				m_skins[i].transform.Find("Unlock").gameObject.SetActive(false);
			}
			
			
			if(m_dataManager.GetSkinUnlock(i) >= _skinMaxLevel)
			{
				// At the max, the table has no further column, so the buy button is hidden and
				// fixed text replaces the price.
				m_skins[i].transform.Find("Buy Button").gameObject.SetActive(false);
				m_skins[i].transform.Find("Cost Price").GetComponent<UILabel>().text = "최대 레벨";
			}
			else
			{
				// The next price comes from the column at the current level: a skin at level 2
				// reads column 2.
				m_skins[i].transform.Find("Cost Price").GetComponent<UILabel>().text = GameManager.Instance.CharUnLockPrices(i, m_dataManager.GetSkinUnlock(i)).ToString();
			}
			
			skinStatus = string.Empty;
			
			// 한번도 구매 안하면 능력치 보여줘서는 안된다. 그러므로 level_cnt 를 0으로 초기화 
			int level_cnt = m_dataManager.GetSkinUnlock (i) - 1;
			// Level 3 gives level_cnt 2; levels 0 and 1 both give 0 and show the base values.
			if(m_dataManager.GetSkinUnlock (i)==0) level_cnt = 0;

			// Power grows by IncreseForce for each level above 1: with base 120, level 3 and an
			// IncreseForce of 10, the label shows 140.
			int updatePowerValue = GameManager.IncreseForce;

			switch(i)
			{
			case 0://자이언트
				skinStatus = Localization.instance.Get("Power") +" + " + (90 + level_cnt*updatePowerValue);
				break;
			case 1://좀비
				skinStatus = Localization.instance.Get("Power") +" + " + (105 + level_cnt*updatePowerValue );
				break;
			case 2://골렘
				skinStatus = Localization.instance.Get("Power") +" + " + (105 + level_cnt*updatePowerValue );
				// The percentage is 2 + 2 × level_cnt with level_cnt capped at 4: 2% at 0, 8% at
				// 3, and 10% from 4 on.
				skinStatus += "\n" + Localization.instance.Get("RagePower") +" + "+ (2+2*((level_cnt>4)?4:level_cnt))  +"%";
				break;
			case 3://산타
				skinStatus = Localization.instance.Get("Power") +" + " + (105 + level_cnt*updatePowerValue );
				// Santa's coin bonus stays at 33% at every level.
				skinStatus += "\n" +Localization.instance.Get("GetCoin")+" + "+ 33+"%";
				break;
			case 4://갱
				skinStatus = Localization.instance.Get("Power") +" + " + (120 + level_cnt*updatePowerValue );
				skinStatus += "\n" +Localization.instance.Get("MamothPower")+" + "+ (2+2*((level_cnt>4)?4:level_cnt))  +"%";
				break;
			case 5://로봇
				skinStatus = Localization.instance.Get("Power") +" + " + (120 + level_cnt*updatePowerValue );
				skinStatus += "\n" + Localization.instance.Get("RagePower") +" + "+ (2+2*((level_cnt>4)?4:level_cnt))  +"%";
				break;
			case 6://팬더
				skinStatus = Localization.instance.Get("Power") +" + " + (120 + level_cnt*updatePowerValue );
				skinStatus += "\n" + Localization.instance.Get("RagePower") +" + "+ (2+2*((level_cnt>4)?4:level_cnt))  +"%";
				break;
			}
			
			
			// Indices outside 0 to 6 match no case and leave the stats label empty.
			m_skins[i].transform.Find("Stats Label").GetComponent<UILabel>().text = skinStatus;
		}
		// Saved after the loop, so the string holds every skin's level.
		PlayerPrefs.SetString ("SkinUnlock", str);
	}

	/// <summary>
	///  스킨 버튼 능력치  불러오는 함수
	/// </summary>
	public void LoadSkinUnlockState()
	{
		//스킨 리스트 불러옴.
		string skinUnlock = PlayerPrefs.GetString("SkinUnlock");

		// Each entry must parse with Convert.ToInt32, and the number of entries, not
		// m_skins.Length, decides how many levels are written to DataManager.
		string[] st = skinUnlock.Split(',');


		//스킨 버튼 초기화
		for(int i = 0; i < st.Length; i++)
		{
			m_dataManager.SetSkinUnlock(i, System.Convert.ToInt32(st[i]) );
		}

		// Redraws the panel and saves the same levels again.
		SaveSkinUnlockState();
	}


	/// <summary>
	/// 1. 거인 버튼 클릭.
	/// </summary>
	public void OnClickGientBABA()
	{
		ClickSkin ((int)CharMode.CHAR_GIANT);
	}

	/// <summary>
	/// 2. 좀비 버튼 클릭.
	/// </summary>
	public void OnClickZombieBABA()
	{
		ClickSkin ((int)CharMode.CHAR_ZOMBIE);
	}

	/// <summary>
	/// 3. 골렘 버튼 클릭.
	/// </summary>
	public void OnClickGolemBABA()
	{
		ClickSkin ((int)CharMode.CHAR_GOLEM);
	}

	/// <summary>
	/// 4. 산타 버튼 클릭
	/// </summary>
	public void OnClickSantaBABA()
	{
		ClickSkin ((int)CharMode.CHAR_SANTA);
	}

	/// <summary>
	/// 5. 갱 버튼 클릭.
	/// </summary>
	public void OnClickGangBABA()
	{
		ClickSkin ((int)CharMode.CHAR_GANG);
	}

	/// <summary>
	/// 6. 로봇 버튼 클릭.
	/// </summary>
	public void OnClickRobotBABA()
	{
		ClickSkin ((int)CharMode.CHAR_ROBOT);
	}

	/// <summary>
	/// 7. 판다 버튼 클릭.
	/// </summary>
	public void OnClickPandaBABA()
	{
		ClickSkin ((int)CharMode.CHAR_PANDA);
	}

	/// <summary>
	/// 클릭한 버튼의 인덱스 번호.
	/// </summary>
	/// <param name="a_charMode">A char mode.</param>
	private void ClickSkin(int a_charMode)
	{
		// Kept for UpgradeClickDelegate, which has no parameter naming the skin.
		m_charMode = a_charMode;
		SoundManager.Instance.PlayEffect  (SoundManager.EEffect.UIClick);

		// A skin at its max level has no next price and nothing left to buy.
		if(m_dataManager.GetSkinUnlock(m_charMode) >= _skinMaxLevel)
			return;
		int curPrice = GameManager.Instance.CharUnLockPrices (m_charMode, m_dataManager.GetSkinUnlock(m_charMode));
		// A zero or negative curAP means the rubies cover the price.
		int curAP = curPrice - DataManager.Instance.haveRuby.Value;

		string tLabel = string.Empty;
		string eLabel = string.Empty;
		// Maps the index to popup text keys; any other index leaves both keys empty.
		switch (m_charMode) 
		{
		case 0:
			tLabel = "GiantBABABuyTitle";
			eLabel = "GiantBABABuyExplan";
			break;
		case 1:
			tLabel = "ZombieBABABuyTitle";
			eLabel = "ZombieBABABuyExplan";
			break;
		case 2:
			tLabel = "GolemBABABuyTitle";
			eLabel = "GolemBABABuyExplan";
			break;
		case 3:
			tLabel = "SantaBABABuyTitle";
			eLabel = "SantaBABABuyExplan";
			break;
		case 4:
			tLabel = "GangBABABuyTitle";
			eLabel = "GangBABABuyExplan";
			break;
		case 5:
			tLabel = "RobotBABABuyTitle";
			eLabel = "RobotBABABuyExplan";
			break;
		case 6:
			tLabel = "PandaBABABuyTitle";
			eLabel = "PandaBABABuyExplan";
			break;
		}

		
		//잠겨있는 상태.
		if(DataManager.Instance.GetSkinUnlock (m_charMode) == 0 && curAP<=0)
		{
			UIController.Instance.m_popup = NGUITools.AddChild (m_popupPos, Resources.Load ("NGUI UI/Prefeb/UI Popup Ok Cancel") as GameObject);
			UIController.Instance.m_popup.GetComponent<UIPopup> ().titleLabelKey.key = tLabel;
			UIController.Instance.m_popup.GetComponent<UIPopup> ().explanationLabel.text = Localization.instance.Get(eLabel)+Localization.instance.Get("BuyCost")+" " + curPrice;
			UIController.Instance.m_popup.GetComponent<UIPopup> ().submitLabelKey.key = "Buy";
			UIController.Instance.m_popup.GetComponent<UIPopup> ().cancelLabelKey.key = "Cancel";
			UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(UpgradeClickDelegate);
		}
		//업그레이드 상태.
		else if(DataManager.Instance.GetSkinUnlock (m_charMode) >0 && DataManager.Instance.GetSkinUnlock (m_charMode) <= _skinMaxLevel && curAP<=0)
		{
			UIController.Instance.m_popup = NGUITools.AddChild (m_popupPos, Resources.Load ("NGUI UI/Prefeb/UI Popup Ok Cancel") as GameObject);
			UIController.Instance.m_popup.GetComponent<UIPopup> ().titleLabelKey.key = tLabel;
			UIController.Instance.m_popup.GetComponent<UIPopup> ().explanationLabel.text = Localization.instance.Get(eLabel)+Localization.instance.Get("BuyCost")+" " + curPrice;
			UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Upgrade";
			UIController.Instance.m_popup.GetComponent<UIPopup>().cancelLabelKey.key = "Cancel";
			UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(UpgradeClickDelegate);
		}
		//A P 부족상황.
		else
		{
			// Covers every unaffordable case, e.g. a price of 500 with 200 rubies shows a need of
			// 300.
			UIController.Instance.m_popup = NGUITools.AddChild (m_popupPos, Resources.Load ("NGUI UI/Prefeb/UI Popup Ok Cancel") as GameObject);
			UIController.Instance.m_popup.GetComponent<UIPopup> ().titleLabelKey.key = tLabel;
			UIController.Instance.m_popup.GetComponent<UIPopup> ().explanationLabel.text = Localization.instance.Get(eLabel)+Localization.instance.Get("BuyCost")+" " + curPrice + Localization.instance.Get("NeedCost")+ " " + curAP;
			UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "GetAP";
			UIController.Instance.m_popup.GetComponent<UIPopup>().cancelLabelKey.key = "Cancel";
			UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(GetPAClickDelegate);
		}
	}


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
			// The current level's price is charged before the level rises, matching the amount the
			// popup showed.
			DataManager.Instance.haveRuby.Value -= GameManager.Instance.CharUnLockPrices (m_charMode, m_dataManager.GetSkinUnlock(m_charMode));
			// Adds one to the level: a first purchase moves it from 0 to 1, and later ones move it
			// up toward the max.
			DataManager.Instance.SetSkinUnlock(m_charMode, DataManager.Instance.GetSkinUnlock(m_charMode)+1);

			// Finds the panel by name instead of using this instance, then redraws and saves all
			// levels.
			GameObject.Find("Skin Panel").GetComponent<UISkin>().SaveSkinUnlockState();
			DataManager.Instance.curCharMode.Value = m_charMode;
			// Removes BabaManager's current character object after the mode switch.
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
		if(state == UIPopupState.UIPopupStateSubmit)
		{
			// Switches to the AP tab through its toggle.
			GameObject.Find("AP Tap").GetComponent<UIToggle>().value = true;
		}
	}


	void LeftButtonClick()
	{
		// Moves the skin camera 50 units along x; RightButtonClick uses -50 for the other
		// direction.
		DragSkinCamera.MoveCamera (new Vector2 (50, 0));
	}

	void RightButtonClick()
	{
		DragSkinCamera.MoveCamera (new Vector2 (-50, 0));
	}
}
