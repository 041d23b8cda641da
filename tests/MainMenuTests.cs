/*
 * Drives the main menu through GameRun: each test starts a new game on its own prefs file, sends
 * typed clicks, waits and back presses, then checks DataManager's values or objects under the open
 * popup. To fake earlier check-in days, the attendance values are written and the game is
 * restarted on the same prefs file, so the boot-time check-in reads them as saved data. Timing and
 * the demo meteor are watched by calling Engine.Frame directly, one frame at a time. Ruby counts
 * are compared as running totals, so each expected number is the sum of the claims before it.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu through the start: the weekly check-in, the option popup, the quit popup on the
/// back key, the way to the store and the sign-in buttons.
/// </summary>
public class MainMenuTests
{
    static DataManager Data { get { return DataManager.Instance; } }

    /// <summary>
    /// The transform of the popup UIController currently holds; m_popup is null when none is open,
    /// so this is read only after a popup is up.
    /// </summary>
    static Transform Popup { get { return UIController.Instance.m_popup.transform; } }

    /// <summary>
    /// The day cell is a direct child named Day1 to Day7; Find gives null for a missing name, and
    /// any use of that result then throws.
    /// </summary>
    static Transform Day(int n)
    {
        return Popup.Find("Day" + n);
    }

    // A day is claimable when its collider takes the click and its "Get" mark shows.
    static bool Claimable(int n)
    {
        // Both parts must hold: an enabled collider without the Get mark, or the reverse, does not
        // count as claimable.
        return Day(n).GetComponent<Collider>().enabled && Day(n).Find("Get").gameObject.activeSelf;
    }

    static bool Blocked(int n)
    {
        // Reads only the Block mark's own active flag, not whether a parent hides it; it is set
        // for claimed days and for every claimed day when the saved date lies ahead.
        return Day(n).Find("Block").gameObject.activeSelf;
    }

    /// <summary>
    /// True when the lookup by path under the option button finds the badge object; the tests read
    /// false as the badge being off.
    /// </summary>
    static bool WeekBadge { get { return GameObject.Find("Option Button/Week Badge") != null; } }

    // Saves a check-in state as AttendanceManager keeps it (the date in the invariant culture) and
    // restarts on the same prefs file.
    static void RestartWith(string prefs, int claimedDays, int oneWeeked, DateTime lastCheckIn)
    {
        Data._attendanceDay.Value = claimedDays;
        Data._oneWeeked.Value = oneWeeked;
        // The invariant culture writes the date month first with a 24-hour time, the same text the
        // later test compares against DateTime.Today.
        Data._lastAttendance_dateTime.sValue = lastCheckIn.ToString(CultureInfo.InvariantCulture);
        // Restarting on the same file makes the game load these values as saved data, so the
        // check-in that runs at boot sees this state.
        GameRun.Start(prefs);
    }

    // ---- weekly check-in ----

    [Fact]
    public void OnEnteringTheMenuTheWeekPopupOpensWithOnlyDayOneClaimableAndPaysOnce()
    {
        // With zero seconds the scene is built but no frame runs, so the loop below stops on the
        // first frame the main menu is current.
        GameRun.Start(seconds: 0);
        while (GameRun.Screen() != "MainMenu") Engine.Frame();
        // The popup opens between 0.35 and 0.45 seconds after the menu appears: none at 0.35, the
        // week popup by 0.45.
        Engine.Run(0.35f);
        Assert.True(UIController.Instance.m_popup == null);
        Engine.Run(0.1f);
        Assert.Equal("UI Popup Week", UIController.Instance.m_popup.name);
        Assert.True(Claimable(1));
        // On a fresh save only day one is open; days two to seven are neither claimable nor
        // blocked.
        for (int n = 2; n <= 7; n++) Assert.False(Claimable(n) || Blocked(n));
        Assert.True(WeekBadge);

        GameRun.Do("click Day1");
        // A fresh save starts at zero rubies, so 1000 is day one's whole first-week reward.
        Assert.Equal(1000, GameRun.Rubies);
        Assert.True(Blocked(1) && !Claimable(1));
        // Again, and the next day, are refused the same day.
        GameRun.Do("click Day1", "click Day2", "wait 0.1");
        Assert.Equal(1000, GameRun.Rubies);
        // Day two's first-week reward is two angry-mode items (see the table in a later test), so
        // a count of zero shows the click on day two paid nothing.
        Assert.Equal(0, Data.angryModeItemCount.Value);
        Assert.Equal(1, Data._attendanceDay.Value);
        Assert.False(WeekBadge);
        // The store's ruby label shows the same 1000 once the Start button has taken the game to
        // the store.
        Assert.Contains("Store AP Label: 1000", GameRun.Do("click Week Close", "wait 0.5", "click Start Button", "wait 1", "show"));
    }

    [Fact]
    public void ARestartTheSameDayOpensNoPopupAndTheWeekButtonStillRefusesAClaim()
    {
        // The default 20 seconds runs through to the open week popup, so Day1 can be clicked at
        // once.
        string prefs = GameRun.Start();
        GameRun.Do("click Day1", "click Week Close");
        GameRun.Start(prefs);
        Assert.True(UIController.Instance.m_popup == null);
        Assert.False(WeekBadge);

        GameRun.Do("click Option Button", "wait 0.5");
        // The option popup's Week button has its own badge, also off once today is claimed.
        Assert.False(Popup.Find("Week/Badge").gameObject.activeSelf);
        GameRun.Do("click Week", "wait 0.5");
        Assert.Equal("UI Popup Week", UIController.Instance.m_popup.name);
        Assert.True(Blocked(1));
        for (int n = 2; n <= 7; n++) Assert.False(Claimable(n));
        // Both clicks are refused: rubies stay at day one's 1000 and the day count stays at 1.
        GameRun.Do("click Day1", "click Day2");
        Assert.Equal(1000, GameRun.Rubies);
        Assert.Equal(1, Data._attendanceDay.Value);

        // After the device's region changes the saved date still reads as today.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // This culture orders dates day first, unlike the invariant text, so reading the saved
        // date with the current culture would not give today.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        // The culture is restored in finally so a failing start does not leave later tests under
        // de-DE.
        try { GameRun.Start(prefs); }
        finally { CultureInfo.CurrentCulture = culture; }
        Assert.True(UIController.Instance.m_popup == null);
        Assert.False(WeekBadge);
    }

    [Fact]
    public void EachLaterDayEnablesTheNextDayWhichPaysItsFirstWeekReward()
    {
        string prefs = GameRun.Start();
        GameRun.Do("click Day1");
        // Per day: rubies, angry, mammoth and time-machine items after its claim.
        int[,] after = { { 1000, 2, 0, 0 }, { 3000, 2, 0, 0 }, { 3000, 2, 2, 0 }, { 5000, 2, 2, 0 }, { 5000, 2, 2, 2 }, { 5000, 2, 2, 2 } };
        for (int day = 2; day <= 7; day++)
        {
            // Poses as the day before: day - 1 days claimed, the last claim dated yesterday, still
            // in the first week.
            RestartWith(prefs, day - 1, 0, DateTime.Today.AddDays(-1));
            Assert.Equal("UI Popup Week", UIController.Instance.m_popup.name);
            for (int n = 1; n <= 7; n++)
            {
                Assert.Equal(n == day, Claimable(n));
                // Only the day's own cell is claimable and every earlier cell is blocked; later
                // cells are neither.
                Assert.Equal(n < day, Blocked(n));
            }
            GameRun.Do("click Day" + day);
            Assert.Equal(day, Data._attendanceDay.Value);
            // The claim stamps today's date in the same invariant format RestartWith writes.
            Assert.Equal(DateTime.Today.ToString(CultureInfo.InvariantCulture), Data._lastAttendance_dateTime.sValue);
            // The table is indexed by day - 2 because its first row is day two.
            Assert.Equal(after[day - 2, 0], GameRun.Rubies);
            Assert.Equal(after[day - 2, 1], Data.angryModeItemCount.Value);
            Assert.Equal(after[day - 2, 2], Data.mammothPowerUpItemCount.Value);
            Assert.Equal(after[day - 2, 3], Data.timeMachineItemCount.Value);
        }
        // Day 7 of the first week: the zombie skin instead of rubies.
        Assert.Equal(1, Data.GetSkinUnlock(1));
        // Claiming day seven does not yet mark the first week done; the next test shows the
        // rollover happens at the next start.
        Assert.Equal(0, Data._oneWeeked.Value);
    }

    [Fact]
    public void AfterDaySevenTheWeekStartsOverWithTheSecondWeeksSpritesAndAmounts()
    {
        string prefs = GameRun.Start();
        // Restarting after seven claimed days, dated yesterday, sets the day count back to 0 and
        // oneWeeked to 1 before the popup is checked.
        RestartWith(prefs, 7, 0, DateTime.Today.AddDays(-1));
        Assert.Equal(0, Data._attendanceDay.Value);
        Assert.Equal(1, Data._oneWeeked.Value);
        Assert.True(Claimable(1));
        for (int n = 2; n <= 7; n++) Assert.False(Claimable(n) || Blocked(n));
        // Days 1, 3, 5 and 7 show the _2 sprite variant in the second week; the even days are not
        // checked here.
        foreach (int n in new[] { 1, 3, 5, 7 }) Assert.Equal("6_day" + n + "_2", Day(n).GetComponent<UISprite>().spriteName);
        GameRun.Do("click Day1");
        // Second-week day one pays 2000, against the first week's 1000.
        Assert.Equal(2000, GameRun.Rubies);

        RestartWith(prefs, 4, 1, DateTime.Today.AddDays(-1));
        GameRun.Do("click Day5");
        // Day five adds 3000 to the 2000 from day one.
        Assert.Equal(5000, GameRun.Rubies);
        RestartWith(prefs, 6, 1, DateTime.Today.AddDays(-1));
        GameRun.Do("click Day7");
        // Day seven adds 5000: 5000 + 5000 = 10000.
        Assert.Equal(10000, GameRun.Rubies);
        // In the second week day seven pays rubies and leaves the zombie skin locked.
        Assert.Equal(0, Data.GetSkinUnlock(1));
    }

    [Fact]
    public void TheDaySevenSkinIsKeptOnceTheSkinTabSavesItAndAnOwnedZombiePaysRubiesInstead()
    {
        string prefs = GameRun.Start();
        RestartWith(prefs, 6, 0, DateTime.Today.AddDays(-1));
        // The _1 variant is the skin sprite shown while the zombie is not owned.
        Assert.Equal("6_day7_1", Day(7).GetComponent<UISprite>().spriteName);
        // The skin tab is opened after the claim so that the store saves the unlock list to
        // PlayerPrefs.
        GameRun.Do("click Day7", "click Week Close", "wait 0.5", "click Start Button", "wait 1", "click Skin Tap", "wait 0.5");
        // When it grants the skin, day seven of the first week pays no rubies.
        Assert.Equal(0, GameRun.Rubies);
        // One comma-separated flag per skin: index 1, the zombie, is now set, and index 0 is
        // already set on a fresh save.
        Assert.Equal("1,1,0,0,0,0,0", PlayerPrefs.GetString("SkinUnlock"));
        GameRun.Start(prefs);
        // The unlock is still there after a restart.
        Assert.Equal(1, Data.GetSkinUnlock(1));

        // The zombie already owned: day 7 shows the ruby sprite and pays 5000.
        RestartWith(prefs, 6, 0, DateTime.Today.AddDays(-1));
        // With the zombie owned, day seven shows the ruby sprite instead.
        Assert.Equal("6_day7_2", Day(7).GetComponent<UISprite>().spriteName);
        GameRun.Do("click Day7");
        // Rubies were 0 before, so all 5000 come from day seven.
        Assert.Equal(5000, GameRun.Rubies);
    }

    [Fact]
    public void ASavedDateAfterTodayBlocksTheCheckIn()
    {
        string prefs = GameRun.Start();
        // Two days claimed and a saved date one day ahead of today.
        RestartWith(prefs, 2, 0, DateTime.Today.AddDays(1));
        Assert.True(UIController.Instance.m_popup == null);
        Assert.False(WeekBadge);
        GameRun.Do("click Option Button", "wait 0.5", "click Week", "wait 0.5");
        for (int n = 1; n <= 7; n++)
        {
            Assert.False(Claimable(n));
            // Days one and two show as claimed, and no day is claimable, not even day three.
            Assert.Equal(n <= 2, Blocked(n));
        }
        GameRun.Do("click Day3");
        Assert.Equal(0, GameRun.Rubies);
        // The click on day three pays nothing and leaves the count at 2.
        Assert.Equal(2, Data._attendanceDay.Value);
    }

    // ---- option popup ----

    [Fact]
    public void SoundMutesAndTheMuteIsKeptAcrossARestart()
    {
        string prefs = GameRun.Start();
        // The week popup opened at boot is closed first, then the option popup is opened.
        string shown = GameRun.Do("click Week Close", "wait 0.5", "click Option Button", "wait 0.5", "show");
        Assert.Contains("popup: UI Popup Option", shown);
        Assert.Contains("UI Popup Option/Title: Options", shown);
        GameRun.Do("click Sound");
        Assert.False(SoundManager.Instance.bSoundOn);
        // Muting clears the manager's flag and mutes every AudioSource on the SoundManager's
        // object.
        Assert.All(SoundManager.Instance.gameObject.GetComponents<AudioSource>(), source => Assert.True(source.mute));

        GameRun.Start(prefs);
        Assert.False(SoundManager.Instance.bSoundOn);
        GameRun.Do("click Week Close", "wait 0.5", "click Option Button", "wait 0.5");
        // After a muted restart the toggle reads on, so its value means muted, the reverse of
        // bSoundOn.
        Assert.True(Popup.Find("Sound").GetComponent<UIToggle>().value);
        GameRun.Do("click Sound");
        Assert.True(SoundManager.Instance.bSoundOn);
        Assert.All(SoundManager.Instance.gameObject.GetComponents<AudioSource>(), source => Assert.False(source.mute));
    }

    [Fact]
    public void TheLinksOpenTheirAddressesCreditHidesTheBannerAndWeekAndAdsWork()
    {
        GameRun.Start();
        GameRun.Do("click Week Close", "wait 0.5", "click Option Button", "wait 0.5");
        // The Week button's badge is on because day one has not been claimed yet.
        Assert.True(Popup.Find("Week/Badge").gameObject.activeSelf);
        // Clearing the log leaves only the four clicks' URLs, which must match in click order.
        Engine.Log.Clear();
        GameRun.Do("click PRIVACY POLICY", "click MORE GAME Button", "click MAIL Button", "click FACE BOOK Button");
        Assert.Equal(new[]
        {
            "OpenURL http://studio.example/customer/privacy.asp",
            "OpenURL http://play.google.com/store/apps/dev?id=DEVELOPER_ID_PLACEHOLDER",
            "OpenURL mailto:help@studio.example?subject=Angry%20BABA%20%3A%20Hit%20%26%20Far%20away&body=",
            "OpenURL https://www.facebook.com/examplestudiopage",
        }, Engine.Log.FindAll(line => line.StartsWith("OpenURL")));

        GameRun.Do("click Ads");
        Assert.Contains(Engine.Log, line => line.StartsWith("Ads: rewarded video shown"));

        Engine.Log.Clear();
        string shown = GameRun.Do("click CREDIT", "wait 0.5", "show");
        // Hiding the banner is the first line logged after the clear, before the credit popup
        // shows.
        Assert.StartsWith("Ads: banner hidden", Engine.Log[0]);
        Assert.Contains("popup: UI Popup CREDIT", shown);
        Assert.Contains("UI Popup CREDIT/Title: Credits", shown);

        GameRun.Do("click Credit Close", "wait 0.5", "click Week", "wait 0.5");
        Assert.Equal("UI Popup Week", UIController.Instance.m_popup.name);
        // The week popup reached from the options still offers day one, since it was never
        // claimed.
        Assert.True(Claimable(1));
        // The option popup under the week popup still closes cleanly.
        GameRun.Do("click Week Close", "wait 0.5", "click Option Close", "wait 0.5");
        Assert.DoesNotContain(Engine.Log, line => line.Contains("Exception"));
    }

    /// <summary>
    /// Each row gives the button, the expected SA_state flag and the one store panel that should be
    /// active.
    /// </summary>
    [Theory]
    [InlineData("Store", true, 0)]
    [InlineData("GoAcheiveTest", false, 3)]
    public void StoreAndAchievementGoToTheStoreOnTheirTab(string button, bool skillOrAcheive, int tab)
    {
        GameRun.Start();
        GameRun.Do("click Week Close", "wait 0.5", "click Option Button", "wait 0.5", "click " + button, "wait 1");
        Assert.Equal("Store", GameRun.Screen());
        Assert.Equal(skillOrAcheive, UIController.Instance.SA_state);
        UIStore store = UnityEngine.Object.FindObjectsOfType<UIStore>()[0];
        // Only the panel at the expected index is active; all the others are off.
        for (int i = 0; i < store.m_panels.Length; i++) Assert.Equal(i == tab, store.m_panels[i].activeSelf);
    }

    // ---- back key, start, demo meteor, sign-in ----

    [Fact]
    public void BackOpensTheQuitPopupBackClosesItCancelKeepsTheGameAndQuitEndsIt()
    {
        GameRun.Start();
        // With no popup open, the back key raises the quit confirmation.
        string shown = GameRun.Do("click Week Close", "wait 0.5", "back", "wait 0.5", "show");
        Assert.Contains("popup: UI Popup Ok Cancel", shown);
        Assert.Contains("UI Popup Ok Cancel/Title: Quit Game", shown);
        Assert.Contains("UI Popup Ok Cancel/Explanation: Do you want to quit the game?", shown);
        Assert.Contains("Submit Button/Label: Quit", shown);
        Assert.Contains("Cancel Button/Label: Cancel", shown);

        // Back with the quit popup open closes it and does not quit.
        GameRun.Do("back", "wait 0.5");
        Assert.True(UIController.Instance.m_popup == null);
        GameRun.Do("back", "wait 0.5", "click Cancel Button", "wait 0.5");
        Assert.True(UIController.Instance.m_popup == null);
        // Cancel closes the popup and leaves no quit request on the engine.
        Assert.False(Engine.QuitRequested);
        GameRun.Do("back", "wait 0.5", "click Submit Button");
        // Only the Submit button of the quit popup sets the quit request.
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TheDemoMeteorKeepsFallingAndATripToTheStoreMidFlightEndsNoGame()
    {
        GameRun.Start();
        GameRun.Do("click Week Close");
        // The demo meteor is the component on the meteor parent object; m_isLive is true while it
        // is in flight.
        FallingObject meteor = FallingObjectManager.Instance.m_meteoParent.GetComponent<FallingObject>();
        int launches = 0;
        bool wasLive = meteor.m_isLive;
        // Counts each frame on which m_isLive turns from false to true, so a flight already under
        // way at the start is not counted; two or more launches in 720 frames show the demo
        // repeats.
        for (int frame = 0; frame < 60 * 12; frame++)
        {
            Engine.Frame();
            if (meteor.m_isLive && !wasLive) launches++;
            wasLive = meteor.m_isLive;
            // The demo flights never take the game out of the MainMenu state.
            Assert.Equal(GameManager.EGameState.MainMenu, GameManager.Instance.m_gameState);
        }
        Assert.True(launches >= 2);

        // Start while the next round waits to launch: the store cancels it and no game ends.
        while (!meteor.m_isLive) Engine.Frame();
        while (meteor.m_isLive) Engine.Frame();
        // Start is clicked 0.6 seconds into the pause; the 8-second wait gives any pending round
        // time to run.
        GameRun.Do("wait 0.6", "click Start Button", "wait 8");
        Assert.Equal("Store", GameRun.Screen());
        Assert.Equal(GameManager.EGameState.Store, GameManager.Instance.m_gameState);
        // gamePlayCount stays 0, so no game was counted as played.
        Assert.Equal(0, Data.gamePlayCount.Value);
        Assert.Empty(Engine.Log.FindAll(line => line.StartsWith("Error")));
        GameRun.Do("back", "wait 1.5");
        // Back from the store returns to the main menu within 1.5 seconds.
        Assert.Equal("MainMenu", GameRun.Screen());
    }

    [Fact]
    public void AchievementsAndLeaderboardOpenTheSignInUIs()
    {
        GameRun.Start();
        Engine.Log.Clear();
        GameRun.Do("click Week Close", "wait 0.5", "click Achievement Button", "click Leaderboard Button");
        // The local Social platform logs each show call, so the two clicks must give exactly these
        // two lines in this order.
        Assert.Equal(new[] { "Social: ShowAchievementsUI", "Social: ShowLeaderboardUI" }, Engine.Log.FindAll(line => line.StartsWith("Social: Show")));
    }
}
