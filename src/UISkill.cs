/*
 * Shows, every frame, the level and next upgrade cost of four skills in the skill panel. Start
 * caches the Name, Level Text, Cost Price and AP Sprite children of each entry in skills, and
 * takes each skill's maximum level from the length of its price array in GameManager. Update reads
 * the display levels from DataManager and writes the level against the maximum. It then writes
 * either the price for the current level or the MaxLevel text, hiding the AP sprite once the
 * maximum is reached.
 */
using UnityEngine;

public class UISkill : MonoBehaviour {
    /// <summary>
    /// Indices into the per-skill arrays; the entries in skills must follow this order.
    /// </summary>
    private enum ESkill {
        power,
        bounce,
        moreAP,
        mammoth,
    }
    /// <summary>
    /// Size of every per-skill array. skills needs exactly this many entries: more would overrun
    /// the arrays in Start, and fewer would leave null labels for Update.
    /// </summary>
    const int skillLength = 4;

    public GameObject[] skills;
    DataManager dataManager;  // 데이터 매니저
    Localization localization;  // 로컬라이즈

    UILabel[] names = new UILabel[skillLength];  // 스킬명 텍스트
    UILabel[] levelBacks = new UILabel[skillLength];  // 스킬 레벨 텍스트
    UILabel[] costPrices = new UILabel[skillLength];  // 강화 비용 텍스트
    UISprite[] apSprites = new UISprite[skillLength];  // ap 스프라이트
    int[] levelValus = new int[skillLength];  // 스킬 레벨 담을 인트값
    /// <summary>
    /// Filled in Start from the price array lengths, so a skill with 10 prices has a maximum level
    /// of 10.
    /// </summary>
    int[] maxCounts = new int[skillLength];  // 각 스킬의 최대 레벨 담을 인트값

	void Start () {
        dataManager = DataManager.Instance;
        localization = Localization.instance;

        // Each skill object needs children with these four names. Name labels use the keys
        // SkillName0 to SkillName3.
        for (int i = 0; i < skills.Length; i = i + 1) {
            names[i] = skills[i].transform.Find("Name").GetComponent<UILabel>();
            levelBacks[i] = skills[i].transform.Find("Level Text").GetComponent<UILabel>();
            costPrices[i] = skills[i].transform.Find("Cost Price").GetComponent<UILabel>();
            apSprites[i] = skills[i].transform.Find("AP Sprite").GetComponent<UISprite>();
            names[i].text = localization.Get("SkillName" + i);  // 스킬명 표시
        }

        // 각 스킬의 최대 레벨
        maxCounts[(int)ESkill.power] = GameManager.Instance.aForcePrices.Length;
        maxCounts[(int)ESkill.bounce] = GameManager.Instance.aBouncyPrices.Length;
        maxCounts[(int)ESkill.moreAP] = GameManager.Instance.aAPGetPrices.Length;
        maxCounts[(int)ESkill.mammoth] = GameManager.Instance.aMammothPrices.Length;
    }
	
	/// <summary>
	/// Rebuilds every label each frame, so level changes made elsewhere appear without calling this
	/// class.
	/// </summary>
	void Update () {

        levelValus[(int)ESkill.power] = dataManager.powerSkillLevel.GetDisplayValue;
        levelValus[(int)ESkill.bounce] = dataManager.bounceSkillLevel.GetDisplayValue;
        // The moreAP slot reads moreRubySkillLevel.
        levelValus[(int)ESkill.moreAP] = dataManager.moreRubySkillLevel.GetDisplayValue;
        levelValus[(int)ESkill.mammoth] = dataManager.mammothSkillLevel.GetDisplayValue;

        for (int i = 0; i < skillLength; ++i) {
            // 스킬레벨 표시
            levelBacks[i].text = localization.Get("LevelBack") + "  " + levelValus[i] + " / " + maxCounts[i];
        }

        // 다음 레벨 강화비용 표시
        // LevelMax 상태이면 강화비용 대신 MaxLevel 표시
        if (levelValus[(int)ESkill.power] < GameManager.Instance.aForcePrices.Length) {
            // Below the maximum, shows the price ForcePrices gives for the current level. For
            // example, level 3 of 10 shows ForcePrices(3), and level 10 switches to MaxLevel.
            costPrices[(int)ESkill.power].text = GameManager.Instance.ForcePrices(levelValus[(int)ESkill.power]).ToString();
        }
        else {
            costPrices[(int)ESkill.power].text = localization.Get("MaxLevel");
            // Hides the AP icon at the maximum; nothing here shows it again.
            apSprites[(int)ESkill.power].gameObject.SetActive(false);
        }

        if (levelValus[(int)ESkill.bounce] < GameManager.Instance.aBouncyPrices.Length) {
            // Same rule for bounce, using BouncyPrices and aBouncyPrices.
            costPrices[(int)ESkill.bounce].text = GameManager.Instance.BouncyPrices(levelValus[(int)ESkill.bounce]).ToString();
        }
        else {
            costPrices[(int)ESkill.bounce].text = localization.Get("MaxLevel");
            apSprites[(int)ESkill.bounce].gameObject.SetActive(false);
        }
        if (levelValus[(int)ESkill.moreAP] < GameManager.Instance.aAPGetPrices.Length) {
            // Same rule for moreAP, priced by APGetPrices.
            costPrices[(int)ESkill.moreAP].text = GameManager.Instance.APGetPrices(levelValus[(int)ESkill.moreAP]).ToString();
        }
        else {
            costPrices[(int)ESkill.moreAP].text = localization.Get("MaxLevel");
            apSprites[(int)ESkill.moreAP].gameObject.SetActive(false);
        }
        if (levelValus[(int)ESkill.mammoth] < GameManager.Instance.aMammothPrices.Length) {
            // Same rule for mammoth, priced by MammothPrices.
            costPrices[(int)ESkill.mammoth].text = GameManager.Instance.MammothPrices(levelValus[(int)ESkill.mammoth]).ToString();
        }
        else {
            costPrices[(int)ESkill.mammoth].text = localization.Get("MaxLevel");
            apSprites[(int)ESkill.mammoth].gameObject.SetActive(false);
        }
    }
}
