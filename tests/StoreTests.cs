/*
 * Exercises the store's skill, skin, achievement and stats tabs and its exit buttons through
 * GameRun commands. Most checks read the "show" dump of labels, DataManager's saved fields and
 * PlayerPrefs keys. ToStore returns the prefs a run used, and passing them back restarts on the
 * same saved data; the tests use this to show that levels, rubies and choices persist. Many tests
 * write a DataManager value directly and then issue a "wait". The wait lets the game's own
 * reaction (achievement checks, label refresh) run before the asserts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The store's tabs through the start: skills, skins, achievements, stats with the quest list, and
/// the Start / Tutorial / back buttons.
/// </summary>
public class StoreTests
{
    static DataManager Data { get { return DataManager.Instance; } }

    // Boots (or restarts on the same prefs), closes the week popup if it is up and opens the store.
    static string ToStore(string prefs = null)
    {
        prefs = GameRun.Start(prefs);
        GameRun.Do("click Week Close", "click Start Button", "wait 1");
        Assert.Equal("Store", GameRun.Screen());
        return prefs;
    }

    static ProtectTypeSave Saved(string field)
    {
        // Reflection looks up a public DataManager field by name, which lets a Theory pass the
        // field as a string. A misspelt name gives null from GetField and throws on GetValue, and
        // a field of another type fails the cast.
        return (ProtectTypeSave)typeof(DataManager).GetField(field).GetValue(Data);
    }

    static bool Active(string path)
    {
        // This relies on GameObject.Find returning only active objects, so a hidden object counts
        // as absent.
        return GameObject.Find(path) != null;
    }

    // Unity's == null: a destroyed popup counts as none.
    static bool PopupOpen { get { return UIController.Instance.m_popup != null; } }

    // ---- skills ----

    [Fact]
    public void SkillPlusBuysALevelMinusRefundsItAndBothAreKeptAcrossARestart()
    {
        string prefs = ToStore();
        GameRun.Rubies = 3500;
        // The first level costs 1000 and the second 2000. Trace: 3500 - 1000 = 2500 shown, then
        // 2500 - 2000 = 500, and the next price reads 4000.
        string shown = GameRun.Do("click Power Up Button", "show");
        Assert.Contains("Power Skill/Level Text: Level  1 / 12", shown);
        Assert.Contains("Power Skill/Cost Price: 2000", shown);
        Assert.Contains("Store AP Label: 2500", shown);

        GameRun.Do("click Power Up Button");
        Assert.Equal(2, Data.powerSkillLevel.Value);
        Assert.Equal(500, GameRun.Rubies);
        // Short of the 4000 the next level costs: nothing changes.
        shown = GameRun.Do("click Power Up Button", "show");
        Assert.Equal(2, Data.powerSkillLevel.Value);
        Assert.Equal(500, GameRun.Rubies);
        Assert.Contains("Power Skill/Cost Price: 4000", shown);

        // The minus button refunds the price of the level it removes (2000, not the next 4000).
        GameRun.Do("click Power Down Button");
        Assert.Equal(1, Data.powerSkillLevel.Value);
        Assert.Equal(2500, GameRun.Rubies);

        // Restarting on the same prefs string must bring back both the skill level and the balance
        // left after the refund.
        ToStore(prefs);
        Assert.Equal(1, Data.powerSkillLevel.Value);
        Assert.Equal(2500, GameRun.Rubies);
        Assert.Contains("Power Skill/Level Text: Level  1 / 12", GameRun.Do("show"));
    }

    [Theory]
    [InlineData("Power", "powerSkillLevel", 12, 37000)]
    [InlineData("Bounce", "bounceSkillLevel", 10, 35000)]
    [InlineData("AP", "moreRubySkillLevel", 10, 35000)]
    [InlineData("Mammoth", "mammothSkillLevel", 5, 30000)]
    public void EachSkillStopsAtTheLengthOfItsPriceTable(string row, string field, int max, int lastPrice)
    {
        ToStore();
        Saved(field).Value = max - 1;
        // The balance is twice the last price so the first buy succeeds and the second click, at
        // max, is refused. For Power: 74000 → 37000 after one buy, with no charge for the second
        // click, then the minus refunds back to 74000.
        GameRun.Rubies = lastPrice * 2;
        Assert.Contains(row + " Skill/Cost Price: " + lastPrice, GameRun.Do("wait 0.1", "show"));

        string shown = GameRun.Do("click " + row + " Up Button", "click " + row + " Up Button", "show");
        Assert.Equal(max, Saved(field).Value);
        Assert.Equal(lastPrice, GameRun.Rubies);
        Assert.Contains(row + " Skill/Level Text: Level  " + max + " / " + max, shown);
        Assert.Contains(row + " Skill/Cost Price: MAX", shown);
        // At max the price sprite is hidden and the price label reads MAX.
        Assert.False(Active(row + " Skill/AP Sprite"));

        GameRun.Do("click " + row + " Down Button");
        Assert.Equal(max - 1, Saved(field).Value);
        Assert.Equal(lastPrice * 2, GameRun.Rubies);
        // At level 0 the minus button gives nothing back.
        Saved(field).Value = 0;
        GameRun.Do("click " + row + " Down Button");
        Assert.Equal(0, Saved(field).Value);
        Assert.Equal(lastPrice * 2, GameRun.Rubies);
    }

    // ---- skins ----

    // Each skin's toggle has its own script; each must buy its own skin at its level-0 price.
    [Theory]
    [InlineData("Zombie", 1, 5000)]
    [InlineData("Golem", 2, 15000)]
    [InlineData("Santa", 3, 25000)]
    [InlineData("Gang", 4, 40000)]
    [InlineData("Robot", 5, 50000)]
    [InlineData("Panda", 6, 60000)]
    public void ALockedSkinIsBoughtThroughItsPopupSelectedAndTheCharacterRebuilt(string row, int index, int price)
    {
        ToStore();
        // The balance is exactly the price, so a successful buy leaves 0.
        GameRun.Rubies = price;
        GameRun.Do("click Skin Tap", "wait 0.1");
        string shown = GameRun.Do("click " + row + " Checkbox", "show");
        Assert.Contains("popup: UI Popup Ok Cancel", shown);
        Assert.Contains("UI Popup Ok Cancel/Title: " + row + " BABA", shown);
        Assert.Contains("the " + row + " BABA. | Cost: " + price, shown);
        Assert.Contains("Submit Button/Label: Buy", shown);

        shown = GameRun.Do("click Submit Button", "wait 0.5", "show");
        Assert.Equal(0, GameRun.Rubies);
        Assert.Equal(1, Data.GetSkinUnlock(index));
        Assert.Equal(index, Data.curCharMode.Value);
        // SkinUnlock is saved as seven comma-separated levels, with index 0 (Giant) already at 1.
        // For Golem (index 2) the saved string is "1,0,1,0,0,0,0".
        string[] levels = { "1", "0", "0", "0", "0", "0", "0" };
        levels[index] = "1";
        Assert.Equal(string.Join(",", levels), PlayerPrefs.GetString("SkinUnlock"));
        Assert.StartsWith(row + " BABA", BabaManager.Instance.m_baba.name);
        Assert.Contains(row + " Checkbox/Level Label: Level 1 / 7", shown);
        Assert.Contains("popup: none", shown);
    }

    [Fact]
    public void AnOwnedSkinIsSelectedByATapWithoutACharge()
    {
        ToStore();
        // Zombie is made owned at level 1 before the tab opens, so a tap selects it with no popup.
        Data.SetSkinUnlock(1, 1);
        GameRun.Rubies = 6000;
        GameRun.Do("click Skin Tap", "wait 0.1", "click Zombie Checkbox", "wait 0.1");
        Assert.Equal(1, Data.curCharMode.Value);
        Assert.StartsWith("Zombie BABA", BabaManager.Instance.m_baba.name);
        // Giant is index 0 and owned from the start. Tapping it selects mode 0, charges nothing
        // and moves the toggles over.
        GameRun.Do("click Giant Checkbox", "wait 0.1");
        Assert.Equal(0, Data.curCharMode.Value);
        Assert.False(PopupOpen);
        Assert.Equal(6000, GameRun.Rubies);
        Assert.StartsWith("Giant BABA", BabaManager.Instance.m_baba.name);
        Assert.True(GameObject.Find("Giant Checkbox").GetComponent<UIToggle>().value);
        Assert.False(GameObject.Find("Zombie Checkbox").GetComponent<UIToggle>().value);
    }

    [Fact]
    public void ShortOfRubiesTheSkinPopupSendsThePlayerToTheRubyTab()
    {
        ToStore();
        GameRun.Rubies = 2000;
        GameRun.Do("click Skin Tap", "wait 0.1");
        string shown = GameRun.Do("click Golem Checkbox", "show");
        // The popup reports the shortfall: the 15000 price minus the 2000 held is 13000.
        Assert.Contains("Cost: 15000 | Rubies short: 13000", shown);
        Assert.Contains("Submit Button/Label: Get Rubies", shown);

        GameRun.Do("click Submit Button", "wait 0.5");
        Assert.Equal(0, Data.GetSkinUnlock(2));
        Assert.Equal(2000, GameRun.Rubies);
        Assert.True(GameObject.Find("AP Tap").GetComponent<UIToggle>().value);
        // Submit here only switches to the ruby tab; no skin is unlocked and no rubies are taken.
        Assert.True(Active("AP Panel"));
        Assert.False(Active("Skin Panel"));
    }

    [Fact]
    public void TheBuyButtonUpgradesAtTheLevelsPriceAndTheSkinsBonusReachesTheNextRun()
    {
        string prefs = ToStore();
        // The play count is set to 1, as in StartAndTutorialGoToTheGame, so the Game Start Button
        // later gives the Start state checked below.
        Data.gamePlayCount.Value = 1;
        Data.SetSkinUnlock(1, 1);
        GameRun.Rubies = 2000;
        GameRun.Do("click Skin Tap", "wait 0.1");
        string shown = GameRun.Do("click Zombie Checkbox/Buy Button", "show");
        Assert.Contains("Submit Button/Label: Upgrade", shown);
        // Upgrading Zombie from level 1 to 2 costs 1750. The balance goes 2000 - 1750 = 250, and
        // the next price shows 2000.
        Assert.Contains("Cost: 1750", shown);

        // A second click during the popup's fade answers nothing more.
        shown = GameRun.Do("click Submit Button", "click Submit Button", "wait 0.5", "show");
        Assert.Equal(2, Data.GetSkinUnlock(1));
        Assert.Equal(250, GameRun.Rubies);
        Assert.Equal(1, Data.curCharMode.Value);
        Assert.Contains("Zombie Checkbox/Level Label: Level 2 / 7", shown);
        Assert.Contains("Zombie Checkbox/Cost Price: 2000", shown);
        Assert.Contains("Zombie Checkbox/Stats Label: Power + 111", shown);

        // After a restart the level and the choice are kept, and the next run punches with
        // Zombie's 105 plus 6 for its second level (power skill 0).
        ToStore(prefs);
        Assert.Equal(2, Data.GetSkinUnlock(1));
        Assert.Equal(1, Data.curCharMode.Value);
        GameRun.Do("click Game Start Button", "wait 1");
        Assert.Equal("Game", GameRun.Screen());
        Assert.Equal(GameManager.EGameState.Start, GameManager.Instance.m_gameState);
        // The punch force is 105 + 6 = 111, the same figure the Stats Label showed before the
        // restart.
        Assert.Equal(111, GameManager.Instance.m_punchForce);
        Assert.StartsWith("Zombie BABA", BabaManager.Instance.m_baba.name);
    }

    [Fact]
    public void ASkinStopsAtMaxLevelWhereItsBuyButtonHides()
    {
        ToStore();
        Data.SetSkinUnlock(0, 6);
        GameRun.Rubies = 3000;
        GameRun.Do("click Skin Tap", "wait 0.1", "click Giant Checkbox/Buy Button");
        // Raising Giant from level 6 to 7 costs 2250, leaving 3000 - 2250 = 750. Level 7 shows
        // MAX, and the buy button is hidden.
        Assert.Contains("Cost: 2250", GameRun.Do("show"));
        string shown = GameRun.Do("click Submit Button", "wait 0.5", "show");
        Assert.Equal(7, Data.GetSkinUnlock(0));
        Assert.Equal(750, GameRun.Rubies);
        Assert.Contains("Giant Checkbox/Level Label: MAX", shown);
        Assert.Contains("Giant Checkbox/Stats Label: Power + 126", shown);
        Assert.False(Active("Giant Checkbox/Buy Button"));
    }

    // ---- achievements ----

    static string Row(int i) { return "Acheive Row " + i + "/Acheive Result"; }

    static string ReopenAcheiveTab()
    {
        // Switching to the Skill tab and back rebuilds the achievement rows, and the method
        // returns the fresh "show" dump.
        return GameRun.Do("click Skill Tap", "click Acheive Tap", "show");
    }

    [Fact]
    public void ACounterAtItsTargetMarksTheRowAndItsClaimPaysAndStartsItOver()
    {
        GameRun.Start();
        GameRun.Do("click Week Close");
        Assert.False(AcheiveManager.Instance.OnAcheive);
        Data._clashPelicanCount.Value = 79;
        GameRun.Do("wait 0.1");
        // The row's PlayerPrefs key reads 0 while the counter is one short of its target of 80. It
        // becomes 1 once the target is reached and 2 once the row is claimed.
        Assert.Equal(0, PlayerPrefs.GetInt("ClashPelicanAcheive0"));

        Data._clashPelicanCount.Value = 80;
        GameRun.Do("wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("ClashPelicanAcheive0"));
        Assert.Equal(1, Data._achevieCount.Value);
        // Only one ReportProgress line may appear for this achievement, a count that is checked
        // again after the row is reached a second time.
        Assert.Single(Engine.Log.FindAll(line => line.Contains("ReportProgress ACHIEVEMENT_ID_CLASH_PELICAN")));
        Assert.True(Active("Option Button/Acheive Badge"));
        GameRun.Do("click Option Button");
        // The badge appears both on the menu's Option Button and inside the option popup.
        Assert.True(UIController.Instance.m_popup.transform.Find("GoAcheiveTest/Badge").gameObject.activeSelf);
        GameRun.Do("click Option Close", "wait 0.5", "click Start Button", "wait 1");

        string shown = GameRun.Do("click Acheive Tap", "show");
        Assert.True(Active("Acheive Tap/Badge"));
        Assert.Equal("Quest_O", GameObject.Find("Acheive Row 0/Acheive Sprite").GetComponent<UISprite>().spriteName);
        Assert.Equal("Quest_X", GameObject.Find("Acheive Row 1/Acheive Sprite").GetComponent<UISprite>().spriteName);
        Assert.Contains("Acheive Row 0/Acheive Count Label: ( [0000ff]80[-] / 80 )", shown);
        // After one achievement the header reads 1 / 20 with a Distance Bonus of 0.3 %. After a
        // repeat claim it reads 0.35.
        Assert.Contains("Achievements ( 1 / 20 )     [FF9900]Distance Bonus + 0.3 %", shown);

        // A row short of its target does not open the claim popup.
        GameRun.Do("click " + Row(1));
        Assert.False(PopupOpen);

        // The balance is zeroed so the claim's 1000 is measured exactly.
        GameRun.Rubies = 0;
        Assert.Contains("popup: UI Popup Ads", GameRun.Do("click " + Row(0), "show"));
        shown = GameRun.Do("click Submit Button", "wait 0.5", "show");
        Assert.Equal(1000, GameRun.Rubies);
        Assert.Equal(0, Data._clashPelicanCount.Value);
        Assert.Equal(2, PlayerPrefs.GetInt("ClashPelicanAcheive0"));
        Assert.Contains("Acheive Row 0/Acheive Count Label: ( [0000ff]0[-] / 80 )", shown);
        Assert.False(Active("Acheive Tap/Badge"));
        // Once a row is claimed and its counter reset to 0, it is short of its target again and
        // opens no popup.
        GameRun.Do("click " + Row(0));
        Assert.False(PopupOpen);

        // Reached again: no second report or count, and the claim counts a repeat.
        Data._clashPelicanCount.Value = 80;
        GameRun.Do("wait 0.1");
        ReopenAcheiveTab();
        GameRun.Do("click " + Row(0), "click Submit Button", "wait 0.5");
        // The repeat claim pays another 1000, bringing the balance to 2000. _reAchvieCount rises
        // to 1, and _achevieCount stays at 1.
        Assert.Equal(2000, GameRun.Rubies);
        Assert.Equal(1, Data._achevieCount.Value);
        Assert.Equal(1, Data._reAchvieCount.Value);
        Assert.Single(Engine.Log.FindAll(line => line.Contains("ReportProgress ACHIEVEMENT_ID_CLASH_PELICAN")));
        Assert.Contains("Achievements ( 1 / 20 )     [FF9900]Distance Bonus + 0.35", ReopenAcheiveTab());
    }

    [Fact]
    public void TheSkillAndSkinRowsAreClaimedOnlyOnce()
    {
        string prefs = ToStore();
        foreach (string field in new[] { "powerSkillLevel", "bounceSkillLevel", "moreRubySkillLevel", "mammothSkillLevel" })
            Saved(field).Value = 5;
        GameRun.Do("wait 0.1");
        // With all four skills at 5, row 16 shows 5 / 5 and the all-skills achievement is
        // reported.
        Assert.Contains("Acheive Row 16/Acheive Count Label: ( [0000ff]5[-] / 5 )", GameRun.Do("click Acheive Tap", "show"));
        Assert.Contains(Engine.Log, line => line.Contains("ReportProgress ACHIEVEMENT_ID_LEVEL_UP_ALL_SKILL_1"));

        GameRun.Rubies = 0;
        GameRun.Do("click " + Row(16), "click Submit Button", "wait 0.5");
        Assert.Equal(1000, GameRun.Rubies);
        // Claiming this row saves 3 under its key rather than 2. Unlike the pelican row, it leaves
        // the skill levels as they were and doesn't count a repeat.
        Assert.Equal(3, PlayerPrefs.GetInt("LevelUpAllSkillAcheive10"));
        Assert.Equal(5, Data.powerSkillLevel.Value);
        Assert.Equal(0, Data._reAchvieCount.Value);

        // Neither the reopened tab nor a restart offers it again.
        ReopenAcheiveTab();
        GameRun.Do("click " + Row(16));
        Assert.False(PopupOpen);
        // The row is not offered again even after a restart on the same prefs.
        ToStore(prefs);
        GameRun.Do("click Acheive Tap", "click " + Row(16));
        Assert.False(PopupOpen);
        Assert.Equal(1000, GameRun.Rubies);
    }

    [Fact]
    public void TheAllSkillsRowsWaitForEverySkillAndAPowerLevelPastTheTargetIsNoBar()
    {
        ToStore();
        string[] fields = { "powerSkillLevel", "bounceSkillLevel", "moreRubySkillLevel", "mammothSkillLevel" };
        // Power, bounce, ruby and mammoth levels in turn, and the two rows' saved states after them.
        int[,] steps = { { 5, 6, 1, 1, 0, 0 }, { 6, 6, 5, 5, 1, 0 }, { 10, 10, 10, 3, 1, 0 }, { 11, 10, 10, 5, 1, 1 } };
        // In the third step, mammoth at 3 holds the second row at 0. In the fourth step power is
        // at 11, above the other levels, yet the row still records 1. The first row stays at 1
        // once set.
        for (int step = 0; step < steps.GetLength(0); step++)
        {
            for (int i = 0; i < fields.Length; i++) Saved(fields[i]).Value = steps[step, i];
            GameRun.Do("wait 0.1");
            Assert.Equal(steps[step, 4], PlayerPrefs.GetInt("LevelUpAllSkillAcheive10"));
            Assert.Equal(steps[step, 5], PlayerPrefs.GetInt("LevelUpAllSkillAcheive21"));
        }
    }

    // ---- stats and quests ----

    [Fact]
    public void TheStatsTabShowsTheRecordsAndTheQuestListTheirProgress()
    {
        ToStore();
        GameRun.Rubies = 0;
        Data.highSumDistance.Value = 3500;
        Data.highDistance.Value = 2500;
        Data.highGetRuby.Value = 50;
        // The short wait lets the records reach the labels before the Stats tab is opened.
        string shown = GameRun.Do("wait 0.1", "click Stats Tap", "show");
        Assert.Contains("Cumulative Dist Stat/Count Label: 3,500", shown);
        Assert.Contains("Longest Dist Stat/Count Label: 2,500", shown);
        Assert.Contains("Most AP Stat/Count Label: 50", shown);

        // Quests are done in order: the first two are met and paid, the third (100 rubies) is not.
        Assert.Equal(2, QuestManager.Instance.curQuestGoingNumber);
        Assert.Equal(1000, GameRun.Rubies);
        // Progress is shown capped at the target: 2500 longest reads 1000 / 1000 and 3500 total
        // reads 3000 / 3000. An unmet quest shows the raw 50.
        Assert.Contains("Quest0/Label: Fly this far in one throw ( 1000 / 1000 )", shown);
        Assert.Contains("Quest1/Label: Fly this far in total ( 3000 / 3000 )", shown);
        Assert.Contains("Quest2/Label: Collect this many rubies in one run ( 50 / 100 )", shown);
        Assert.Contains("Quest29/Label: Collect this many rubies in one run ( 50 / 1000 )", shown);
        // Each of the 30 quest rows has a check toggle. Only the first two are ticked.
        bool[] ticks = Enumerable.Range(0, 30).Select(i => GameObject.Find("Quest" + i + "/check").GetComponent<UIToggle>().value).ToArray();
        Assert.Equal(new[] { true, true }, ticks.Take(2));
        Assert.All(ticks.Skip(2), Assert.False);
    }

    // ---- leaving the store ----

    [Theory]
    [InlineData("Game Start Button", GameManager.EGameState.Start, false)]
    [InlineData("Tutorial Button", GameManager.EGameState.Tutorial, true)]
    public void StartAndTutorialGoToTheGame(string button, GameManager.EGameState state, bool tutorial)
    {
        ToStore();
        Data.gamePlayCount.Value = 1;
        GameRun.Do("click " + button, "wait 1");
        Assert.Equal("Game", GameRun.Screen());
        Assert.Equal(state, GameManager.Instance.m_gameState);
        // isTutorialState is true only for the Tutorial Button, alongside the matching game state.
        Assert.Equal(tutorial, GameManager.Instance.isTutorialState);
    }

    [Fact]
    public void BackClosesAnOpenPopupFirstThenReturnsToTheMainMenu()
    {
        ToStore();
        GameRun.Do("click Skin Tap", "wait 0.1", "click Golem Checkbox");
        Assert.True(PopupOpen);
        // The first back closes only the popup and leaves the Store screen. The second back
        // returns to the main menu.
        GameRun.Do("back", "wait 0.1");
        Assert.False(PopupOpen);
        Assert.Equal("Store", GameRun.Screen());
        GameRun.Do("back", "wait 1");
        Assert.Equal("MainMenu", GameRun.Screen());
    }
}
