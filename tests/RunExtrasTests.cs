/*
 * Drives the host's scene to check a run's extras, using GameRun commands and single engine
 * frames. Each test boots through GameRun.Start, arranges values on the GameManager and
 * DataManager singletons (read as Game and Data), then walks menu to store to game. Until steps
 * frames until a condition holds. Throw waits for the next falling object to fly in, and TapAhead
 * taps once the object's measured speed puts it a chosen lead time from the fist. ThreeThrows
 * chains throws by letter and then waits for the boss or the game over, which the boss, tutorial
 * and quest tests build on.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The run's extras through the host's scene: angry points and rubies, angry mode, the three items,
/// the boss, the first play's tutorial and the quests.
/// </summary>
public class RunExtrasTests
{
    // ---- helpers ----

    static GameManager Game { get { return GameManager.Instance; } }
    static DataManager Data { get { return DataManager.Instance; } }

    // Boots on fresh prefs (a played game unless plays is 0), arranges saved values, then goes
    // menu → store → game.
    static void StartRun(int plays = 1, Action arrange = null)
    {
        // The arrange step runs after the boot and before the menu clicks, so the store and the
        // run start from the arranged values.
        GameRun.Start();
        Data.gamePlayCount.Value = plays;
        if (arrange != null) arrange();
        GameRun.Do("click Week Close", "click Start Button", "wait 1", "click Game Start Button", "wait 0.6");
    }

    /// <summary>
    /// Looked up anew on every read, so helpers always see the object currently attached to the
    /// manager's meteo parent.
    /// </summary>
    static FallingObject Meteo { get { return FallingObjectManager.Instance.m_meteoParent.GetComponent<FallingObject>(); } }

    // Runs frames until the condition holds (at most a minute of game time).
    static void Until(Func<bool> condition)
    {
        // The loop stops early once the condition holds; the assert then checks it again, so
        // running out of frames fails the test rather than passing quietly.
        for (int i = 0; i < 3600 && !condition(); i++) Engine.Frame();
        Assert.True(condition());
    }

    // Taps when the target is `lead` seconds from meeting the fist (radius: the target's collider).
    static void TapAhead(GameObject target, float radius, float lead)
    {
        Vector3 fist = PunchManager.Instance.transform.position;
        Vector3 last = target.transform.position;
        for (int i = 0; i < 3600; i++)
        {
            Engine.Frame();
            Vector3 now = target.transform.position;
            // Speed is the distance moved in one frame divided by the frame time, so it is zero
            // while the target stands still.
            float speed = (now - last).magnitude / Engine.FrameTime;
            last = now;
            // Taps when the gap, less the collider radius and a fixed 1.5 margin, is shorter than
            // the distance covered in lead seconds. At 20 units/s with a lead of 0.45 s, that
            // means under 9 units. The speed > 0 guard skips frames where nothing moved.
            if (speed > 0f && (now - fist).magnitude - radius - 1.5f < speed * lead)
            {
                GameRun.Do("tap");
                return;
            }
        }
        Assert.Fail("the target never came");
    }

    // Waits for the next falling object of the run and punches it: lead 0.45 s a perfect hit,
    // 0.2 s a plain one, 0 lets it pass.
    static void Throw(float lead)
    {
        // The expected state follows the tutorial flag, so the same helper also serves tutorial
        // runs.
        GameManager.EGameState state = Game.isTutorialState ? GameManager.EGameState.Tutorial : GameManager.EGameState.Start;
        // Requiring a live object that has not yet been punched, with its fall animation playing,
        // keeps the wait from matching the previous throw's object.
        Until(() => Game.m_gameState == state && Meteo.m_isLive && !Meteo.m_isCollisionPunch && Meteo.GetComponent<Animation>().IsPlaying(Meteo.m_meteoAnimationName));
        // A lead of zero never taps, so the object is let through.
        if (lead > 0f) TapAhead(Meteo.gameObject, 0.5f, lead);
    }

    static void ThrowEnds()
    {
        Until(() => !Meteo.m_isLive);
    }

    static int Live<T>() where T : Component
    {
        // Counts only active objects, since FindObjectsOfType skips inactive ones by default.
        return UnityEngine.Object.FindObjectsOfType<T>().Length;
    }

    // ---- angry points ----

    [Fact]
    public void AngryPointsPayOnceWhenFlownThroughOrTappedAndParkWhenTheThrowEnds()
    {
        StartRun();
        int wallet = GameRun.Rubies;
        Throw(0.2f);
        Until(() => PunchManager.Instance.m_collisionState == PunchManager.ECollisionState.eFly);
        GameObject[] boxes = AngryPointBoxManager.Instance.m_angryPoints;
        Assert.Equal(10 + 1, Live<AngryPointNormal>());             // the pooled ten, live ahead, and the pigment one
        Assert.All(boxes, b => Assert.True(b.transform.position.x > Meteo.transform.position.x));

        // The flying object takes a point on its way (this one moved onto its path).
        Rigidbody body = Meteo.GetComponent<Rigidbody>();
        // Placing the box a quarter second ahead on the object's velocity makes the flight cross
        // it within the 0.4 s wait.
        boxes[0].transform.position = Meteo.transform.position + body.velocity * 0.25f;
        long before = Game.getRuby.Value;
        GameRun.Do("wait 0.4");
        Assert.False(boxes[0].activeSelf);
        // The check is at least, because the flight may pick up other points besides this one.
        Assert.True(Game.getRuby.Value >= before + 10);

        // A tap takes one, once.
        GameObject box = Array.Find(boxes, b => b.activeSelf);
        before = Game.getRuby.Value;
        // Clicking the same box twice checks that the second click pays nothing.
        GameRun.Do("click " + box.name, "click " + box.name);
        Assert.Equal(before + 10, Game.getRuby.Value);
        Assert.False(box.activeSelf);

        ThrowEnds();
        Assert.All(boxes, b => Assert.False(b.activeSelf));
        // The wallet got the same, beside the quest prize this throw's record may have paid.
        Assert.Equal(wallet + Game.getRuby.Value + QuestManager.Instance.CurQuestCompensation, GameRun.Rubies);
        Assert.Contains("Game/Ruby Label: " + Game.getRuby.Value, GameRun.Do("show"));
    }

    [Fact]
    public void ThePigmentLogoPointIsLiveAgainEachRun()
    {
        StartRun();
        GameRun.Do("click Pigment AP");
        Assert.True(Game.m_isReachedPigmentLogo);
        Assert.Null(GameObject.Find("Pigment AP"));
        ThreeThrows("---");
        GameRun.Do("click Replay Button", "wait 1");
        Assert.NotNull(GameObject.Find("Pigment AP"));
    }

    [Theory]
    [InlineData(0, 0, 10)]
    [InlineData(3, 0, 40)]
    [InlineData(0, 3, 13)]
    [InlineData(3, 3, 53)]
    public void APointPaysTenPerApSkillLevelAndAThirdMoreWithTheSantaSkin(int apLevel, int skin, int rubies)
    {
        // In the rows, AP skill level 3 gives 10 + 3·10 = 40, and the Santa skin (index 3) raises
        // 10 to 13 and 40 to 53.
        StartRun(1, () => { Data.moreRubySkillLevel.Value = apLevel; Data.SetSkinUnlock(skin, 1); Data.curCharMode.Value = skin; });
        int wallet = GameRun.Rubies;
        GameRun.Do("click Pigment AP");
        Assert.Equal(rubies, Game.getRuby.Value);
        Assert.Equal(wallet + rubies, GameRun.Rubies);
    }

    // ---- angry mode ----

    // The damage rate of the punch just made: the launch speed over the force and the two gauges
    // (PunchManager shows them as timingCount and angleCount, each the gauge times the cap).
    static float PunchRate(int cap)
    {
        Until(() => Meteo.m_isCollisionPunch);
        // Each gauge count gets half a step and is divided by the cap. With cap 110 and counts 54
        // and 109, that is (54.5/110)·(109.5/110). Dividing the launch speed by force times this
        // product leaves the damage rate.
        float gauges = (Game.timingCount + 0.5f) / cap * (Game.angleCount + 0.5f) / cap;
        return Meteo.GetComponent<Rigidbody>().velocity.magnitude / (Game.m_punchForce * gauges);
    }

    [Fact]
    public void AFailedThrowRaisesTheGaugeAndAFullGaugeMakesOnePunchStronger()
    {
        StartRun(1, () => { Data.powerSkillLevel.Value = 1; Data.angryModeItemCount.Value = 1; });
        Throw(0f);
        ThrowEnds();
        // One failed throw with power skill level 1 should leave 1·3 + 6 = 9 in the gauge.
        Assert.Equal(1 * 3 + 6, Game.m_curAngryGuage);
        Assert.False(Game.m_isAngryBABA);

        GameRun.Do("click Angry Button", "wait 0.1");
        Assert.True(Game.m_isAngryBABA);
        Assert.True(ParticleManager.Instance.m_bgAngry.GetComponent<Renderer>().enabled);
        Throw(0.2f);
        // An angry punch reads near 0.92 against a cap of 110, while the later normal punch reads
        // near 0.77 against a cap of 100.
        Assert.InRange(PunchRate(110), 0.92f - 0.02f, 0.92f + 0.02f);
        // Angry mode lasts a single punch: 0.6 s later it is off, the gauge is empty and the
        // background effect is hidden.
        GameRun.Do("wait 0.6");
        Assert.False(Game.m_isAngryBABA);
        Assert.Equal(0f, Game.m_curAngryGuage);
        Assert.False(ParticleManager.Instance.m_bgAngry.GetComponent<Renderer>().enabled);

        ThrowEnds();
        Throw(0.2f);
        Assert.InRange(PunchRate(100), 0.77f - 0.02f, 0.77f + 0.02f);
    }

    [Theory]
    [InlineData(4, 1, 0.92f, 110)]
    [InlineData(2, 1, 1f, 112)]
    [InlineData(5, 4, 1f, 118)]
    [InlineData(6, 7, 1f, 120)]
    public void TheAngryPunchRateAndCapFollowTheSkin(int skin, int unlock, float rate, int cap)
    {
        StartRun(1, () => { Data.SetSkinUnlock(skin, unlock); Data.curCharMode.Value = skin; Data.angryModeItemCount.Value = 1; });
        GameRun.Do("click Angry Button");
        Throw(0.2f);
        Assert.InRange(PunchRate(cap), rate - 0.02f, rate + 0.02f);
        // Angle count equals the cap here, so the cap each row expects is also read straight from
        // the gauge.
        Assert.Equal(cap, Game.angleCount);                         // a full angle gauge shows the cap
    }

    // ---- items ----

    [Fact]
    public void ItemsSpendOneWhereUsableAndAreBlockedElsewhere()
    {
        StartRun(1, () =>
        {
            Data.timeMachineItemCount.Value = 2;
            Data.mammothPowerUpItemCount.Value = 2;
            Data.mammothSkillLevel.Value = 1;
            Data.angryModeItemCount.Value = 2;
        });
        // Before the flight the time machine and the mammoth power-up are blocked.
        Throw(0f);
        // Both clicks come before the punch, and the counts stay at 2.
        GameRun.Do("click Time Machine Button", "click Mammoth Button");
        Assert.Equal(2, Data.timeMachineItemCount.Value);
        Assert.Equal(2, Data.mammothPowerUpItemCount.Value);
        ThrowEnds();

        Throw(0.2f);
        // Two throws used up leave one life.
        GameRun.Do("wait 0.3");
        Assert.Equal(1, Game.lifeCount.Value);
        // Mammoth power-up: once per throw, the mammoths stronger and red.
        GameRun.Do("click Mammoth Button", "click Mammoth Button");
        Assert.Equal(1, Data.mammothPowerUpItemCount.Value);
        Assert.Equal(1, Data._usingStrongMammothCount.Value);
        Assert.Equal(new Vector2(30f, 45f), MammothManager.Instance.m_momothPower);
        Assert.Equal(new Color(1f, 0f, 0f, 1f), MammothManager.Instance.m_mammoths[0].transform.Find("Box001").GetComponent<Renderer>().material.color);
        Assert.Contains("Mammoth Button/Mammoth Count: 1", GameRun.Do("show"));

        // Time machine: the throw is taken back with its life, and the same object comes again.
        string clip = Meteo.m_meteoAnimationName;
        // The time machine gives back the life (1 to 2) and takes the object off. After 2.6 s the
        // same animation clip returns and the life is gone again.
        GameRun.Do("click Time Machine Button");
        Assert.Equal(1, Data.timeMachineItemCount.Value);
        Assert.Equal(1, Data._usingTimeMachineCount.Value);
        Assert.Equal(2, Game.lifeCount.Value);
        Assert.False(Meteo.m_isLive);
        GameRun.Do("wait 2.6");
        Assert.True(Meteo.m_isLive);
        Assert.Equal(clip, Meteo.m_meteoAnimationName);
        Assert.Equal(1, Game.lifeCount.Value);

        // Angry item: fills the gauge; blocked while angry.
        GameRun.Do("click Angry Button", "click Angry Button");
        Assert.Equal(1, Data.angryModeItemCount.Value);
        Assert.Equal(1, Data._usingAngryStateCount.Value);
        Assert.Equal(Game.m_maxAngryGuage, Game.m_curAngryGuage);
        Assert.True(Game.m_isAngryBABA);
    }

    [Fact]
    public void TheMammothPowerUpNeedsTheMammothSkill()
    {
        StartRun(1, () => Data.mammothPowerUpItemCount.Value = 1);
        Throw(0.2f);
        // Without the mammoth skill the click changes nothing: the flight goes on and the item
        // count stays at 1.
        GameRun.Do("wait 0.3", "click Mammoth Button");
        Assert.Equal(PunchManager.ECollisionState.eFly, PunchManager.Instance.m_collisionState);
        Assert.Equal(1, Data.mammothPowerUpItemCount.Value);
    }

    // ---- the boss ----

    // Plays the run's three throws: P a perfect hit, H a plain hit, - a miss; then waits for the
    // boss's warning and approach (or the game over).
    static void ThreeThrows(string throws)
    {
        foreach (char t in throws)
        {
            // P taps with a 0.45 s lead, H with 0.2 s, and any other letter lets the object pass.
            Throw(t == 'P' ? 0.45f : t == 'H' ? 0.2f : 0f);
            ThrowEnds();
        }
        // 3.2 s covers the boss's warning and approach, or the change to the game-over screen.
        GameRun.Do("wait 3.2");
    }

    /// <summary>
    /// Order is moon, Jupiter, ray; the boss test below joins the live ones' names in this order.
    /// </summary>
    static Moon[] Bosses { get { return new[] { Game.m_moon.GetComponent<Moon>(), Game.m_jupiter.GetComponent<Moon>(), Game.m_ray.GetComponent<Moon>() }; } }

    [Theory]
    [InlineData("PHH", "Moon")]
    [InlineData("HPP", "Jupiter")]
    [InlineData("PPP", "Ray")]
    [InlineData("HHH", "GameOver")]
    [InlineData("PP-", "GameOver")]
    public void PerfectHitsChooseTheBossOnceThreeThrowsHit(string throws, string comes)
    {
        StartRun();
        ThreeThrows(throws);
        Assert.Equal(comes == "GameOver" ? "GameOver" : "Game", GameRun.Screen());
        // On a game over no boss is live, so the joined names are empty.
        Assert.Equal(comes == "GameOver" ? "" : comes, string.Join(",", Array.FindAll(Bosses, b => b.m_isLive).Select(b => b.name)));
    }

    [Fact]
    public void APunchedBossDropsAnItemAndPointsThatTapsCatchThenTheGameEnds()
    {
        StartRun();
        ThreeThrows("PHH");
        Moon moon = Game.m_moon.GetComponent<Moon>();
        // A radius of 2 instead of 0.5 matches the boss's larger collider.
        TapAhead(moon.gameObject, 2f, 0.45f);
        Until(() => !moon.m_isLive);
        Assert.Equal(1, Data._punchingMoonCount.Value);

        GameRun.Do("wait 3");                                          // the slow motion, then a second
        Item item = UnityEngine.Object.FindObjectsOfType<Item>().Single();
        Assert.Equal("ItemMammothPowerUp", item.tag);                   // the moon never drops the time machine
        Assert.Equal(10 + 1, Live<AngryPointNormal>());                // the moon's ten and the pigment one
        long ruby = Game.getRuby.Value;
        // The item and one point are caught in the same step, then 0.4 s lets both payouts land
        // before the show.
        string shown = GameRun.Do("click " + item.name, "click Angry Point(Clone)", "wait 0.4", "show");
        Assert.Equal(1, Data.mammothPowerUpItemCount.Value);
        Assert.Equal(ruby + 10, Game.getRuby.Value);
        Assert.Contains("Mammoth Button/Mammoth Count: 1", shown);
        Assert.Equal("Game", GameRun.Screen());
        // With the drops caught, the game still ends on its own within 4 s.
        GameRun.Do("wait 4");
        Assert.Equal("GameOver", GameRun.Screen());
    }

    [Fact]
    public void ABossLetPastTheLineEndsTheGameAtOnce()
    {
        StartRun();
        ThreeThrows("PHH");
        // After 5.5 s the boss has not yet crossed; one more second ends the run with no punch
        // counted and no item dropped.
        GameRun.Do("wait 5.5");
        Assert.Equal("Game", GameRun.Screen());
        GameRun.Do("wait 1");
        Assert.Equal("GameOver", GameRun.Screen());
        Assert.Equal(0, Data._punchingMoonCount.Value);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Item>());
    }

    // ---- the tutorial ----

    static string Hint()
    {
        string shown = GameRun.Do("show");
        int at = shown.IndexOf("Tutorial Hint ");
        // Reads the name between "Tutorial Hint " (14 characters) and the next slash, for example
        // "TouchStay1" from "Tutorial Hint TouchStay1/…". Returns an empty string when no hint is
        // shown.
        return at < 0 ? "" : shown.Substring(at + 14, shown.IndexOf('/', at) - at - 14);
    }

    [Theory]
    [InlineData(0, "Game Start Button")]
    [InlineData(3, "Tutorial Button")]
    public void TheTutorialPunchesItsMeteorPastTheLineThenEndsAndTheNextStartIsScored(int plays, string button)
    {
        GameRun.Start();
        Data.gamePlayCount.Value = plays;
        // With no plays the start button leads into the tutorial; after three plays the store's
        // tutorial button does.
        GameRun.Do("click Week Close", "click Start Button", "wait 1", "click " + button, "wait 0.6");
        Assert.Equal(GameManager.EGameState.Tutorial, Game.m_gameState);
        Assert.Equal("TouchStay1", Hint());
        GameRun.Do("wait 2");
        Assert.Equal("MoveTouch1", Hint());
        Throw(0.2f);
        Until(() => Hint() == "Fly1");
        Until(() => Hint() == "Success1");
        // A tutorial success leaves the meteor beyond x = 25.
        Assert.True(Meteo.transform.position.x > 25f);
        ThrowEnds();
        GameRun.Do("wait 1");
        Assert.Equal("GameOver", GameRun.Screen());
        // The finished tutorial counts as a play and clears the tutorial flag.
        Assert.Equal(plays + 1, Data.gamePlayCount.Value);
        Assert.False(Game.isTutorialState);

        GameRun.Do("click Ready Button", "wait 1", "click Game Start Button", "wait 0.6");
        Assert.Equal(GameManager.EGameState.Start, Game.m_gameState);
        Assert.Equal("", Hint());
    }

    [Fact]
    public void AMissedTutorialMeteorStartsTheStepAgain()
    {
        StartRun(0);
        Throw(0f);
        // A missed tutorial meteor shows NotTouch1 and then starts the step again, with no play
        // counted and all three lives kept.
        Until(() => Hint() == "NotTouch1");
        ThrowEnds();
        GameRun.Do("wait 0.6");
        Assert.Equal("TouchStay1", Hint());
        GameRun.Do("wait 2");
        Assert.True(Meteo.m_isLive);
        Assert.Equal(0, Data.gamePlayCount.Value);
        Assert.Equal(3, Game.lifeCount.Value);
    }

    // ---- quests ----

    [Fact]
    public void AQuestReachedInARunPaysItsPrizeAndTheListMovesOnAcrossARestart()
    {
        StartRun();
        // The prefs file path is kept so the restart below boots from the same save.
        string prefs = PlayerPrefs.FilePath;
        int wallet = GameRun.Rubies;
        ThreeThrows("HHH");
        QuestManager quests = QuestManager.Instance;
        int done = quests.curQuestGoingNumber;
        Assert.True(done >= 1, "no quest done");
        // The prize expected is the sum of the compensations of every quest finished this run.
        int prize = quests.questList.Take(done).Sum(q => q.compensation);
        Assert.Contains("GameOver/Prize Label: Prize: [ff66aa]" + prize + "[-] Rubies", GameRun.Do("show"));
        Assert.Equal(wallet + Game.getRuby.Value + prize, GameRun.Rubies);

        GameRun.Start(prefs);
        Assert.Equal(done, QuestManager.Instance.curQuestGoingNumber);
        string stats = GameRun.Do("click Week Close", "click Start Button", "wait 1", "click Stats Tap", "wait 0.1", "show");
        Assert.Contains("Quest0/Label: Fly this far in one throw ( 1000 / 1000 )", stats);
        Assert.True(GameObject.Find("Quest0/check").GetComponent<UIToggle>().value);
        // Quest `done` is the next one still open, so its box stays unchecked.
        Assert.False(GameObject.Find("Quest" + done + "/check").GetComponent<UIToggle>().value);
    }

    [Fact]
    public void OnlyTheCurrentQuestsRecordCompletesItAndOneRecordMayCompleteSeveral()
    {
        StartRun();
        QuestManager quests = QuestManager.Instance;
        int wallet = GameRun.Rubies;
        // A record for quest 1 alone completes nothing, because only the current quest (0) is
        // checked; 999 is below quest 0's 1000.
        Data.highSumDistance.Value = 5000;                               // quest 1's record, not the current one's
        Data.highDistance.Value = 999;
        GameRun.Do("wait 0.1");
        Assert.Equal(0, quests.curQuestGoingNumber);
        Assert.False(Game.m_isQuestComplete);

        // Reaching 1000 completes quest 0. Quest 1, whose 5000 record already holds, then
        // completes at once, so the count goes to 2 and 1000 reaches the wallet.
        Data.highDistance.Value = 1000;                                  // quest 0, then quest 1 at once
        GameRun.Do("wait 0.1");
        Assert.Equal(2, quests.curQuestGoingNumber);
        Assert.Equal(1000, quests.CurQuestCompensation);
        Assert.Equal(wallet + 1000, GameRun.Rubies);

        ThreeThrows("---");
        Assert.Contains("Prize: [ff66aa]1000[-] Rubies", GameRun.Do("show"));
        GameRun.Do("click Replay Button", "wait 1");                    // a new run's prize starts from nothing
        Assert.False(Game.m_isQuestComplete);
        // A ruby record of 100 completes quest 2, so the count becomes 3 and the prize starts
        // afresh at 500.
        Data.highGetRuby.Value = 100;
        GameRun.Do("wait 0.1");
        Assert.Equal(3, quests.curQuestGoingNumber);
        Assert.Equal(500, quests.CurQuestCompensation);
    }
}
