/*
 * Drives the run through the host's scene using GameRun commands and single frame steps, then
 * checks the shown HUD text and the live game objects. Each test first calls EnterRun, which marks
 * a game as already played, runs an optional arrange callback, clicks through the store and waits
 * for the Start state. Until steps frames at 60 per game second until a condition holds. SwingAt
 * taps when the incoming object nears the fist. UntilThrowEnds waits for that object to be parked.
 * The static properties read the singletons again on each access, so they always see the objects
 * of the current scene.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The run: entering the Game screen, the falling objects, the punch, the flight and its distance,
/// mammoths, lives, pause, fast-forward and the game-over screen, through the host's scene.
/// </summary>
public class RunTests
{
    static GameManager Game { get { return GameManager.Instance; } }
    /// <summary>
    /// Tests that follow one object watch the component on the meteor parent. The object-choice
    /// test searches every FallingObject instead, because other objects can be live.
    /// </summary>
    static FallingObject Meteo { get { return FallingObjectManager.Instance.m_meteoParent.GetComponent<FallingObject>(); } }
    static Rigidbody MeteoBody { get { return Meteo.GetComponent<Rigidbody>(); } }
    static Vector3 Fist { get { return GameObject.Find("Punch").transform.position; } }
    /// <summary>
    /// As these tests use it: eNone between throws, eSlow during a perfect hit's slow motion, and
    /// eFly while the object is in the air.
    /// </summary>
    static PunchManager.ECollisionState Collision { get { return PunchManager.Instance.m_collisionState; } }

    // A played game (not the first play) booted on its prefs; arrange sets saved values; then the
    // store's start button enters the Game screen and the run starts.
    static string EnterRun(Action arrange = null, string prefs = null)
    {
        // The prefs returned here let the restart test boot again on the same save.
        prefs = GameRun.Start(prefs);
        // A count of 1 skips the first-play path. Ending the run raises it to 2, which later tests
        // check.
        DataManager.Instance.gamePlayCount.Value = 1;
        // Arrange runs before the store clicks, so skill levels and skins set here are already in
        // place when the run reads them.
        if (arrange != null) arrange();
        GameRun.Do("click Week Close", "click Start Button", "wait 2", "click Game Start Button");
        // A limit of 2 seconds allows 120 frames for the state to reach Start.
        Assert.True(Until(() => Game.m_gameState == GameManager.EGameState.Start, 2f));
        return prefs;
    }

    // Frames until the condition holds (at most max seconds of frames).
    static bool Until(Func<bool> condition, float max = 30f)
    {
        // The default of 30 seconds allows up to 1800 frames. The condition is checked once more
        // after the loop, so the result also holds when the limit is reached.
        for (int i = 0; i < max * 60 && !condition(); i++) Engine.Frame();
        return condition();
    }

    // Taps once the incoming meteor is this far from the fist: it meets the punch at 2 and comes
    // 10 a second on MeteoAni1, so 3.5 taps ~0.15 s ahead and 6.7 ~0.47 s (near a full swing).
    static void SwingAt(float distance)
    {
        // The object must be live and not yet punched. This keeps a tap from being spent on a
        // throw that is already hit or parked. The distance is the straight-line length between
        // the object and the fist.
        Assert.True(Until(() => Meteo.m_isLive && !Meteo.m_isCollisionPunch && (Meteo.transform.position - Fist).magnitude <= distance));
        GameRun.Do("tap");
    }

    // Until the throw is over and its object parked (CameraPosResetCoroutine done).
    static void UntilThrowEnds()
    {
        // An x of exactly −40 is where a finished object is parked. The throw counts as over only
        // once the object sits there and collision is back to eNone.
        Assert.True(Until(() => !Meteo.m_isLive && Collision == PunchManager.ECollisionState.eNone && Meteo.transform.position.x == -40f));
    }

    // Launch speed as PunchManager computes it from the two gauges (shown ×100 as counts).
    static float ExpectedSpeed()
    {
        // Example: timingCount 90, angleCount 95 and a force of 120 give 0.9 × 0.95 × 120 × 0.77 ≈
        // 79.0.
        return Game.timingCount / 100f * (Game.angleCount / 100f) * Game.m_punchForce * 0.77f;
    }

    [Fact]
    public void TheGameScreenStartsARunShowsItsHudPausesResumesAndFastForwardsInFlight()
    {
        EnterRun();
        string hud = GameRun.Do("show");
        Assert.Contains("screen: Game", hud);
        Assert.Contains("Game/Life Label: 3", hud);
        Assert.Contains("Game/Distance Label: 0 m", hud);
        Assert.Contains("Game/Ruby Label: 0", hud);

        // Before the object flies the fast-forward button sits under its block.
        Assert.True(GameObject.Find("Fast Forward Button/Block") != null);
        // Before the flight the button is blocked, so this click leaves timeScale at 1.
        GameRun.Do("click Fast Forward Button");
        Assert.Equal(1f, Time.timeScale);

        SwingAt(3.5f);
        Assert.True(Until(() => Collision == PunchManager.ECollisionState.eFly, 1f));
        // The 0.3 s in flight gives the HUD time to lift both blocks.
        GameRun.Do("wait 0.3");
        Assert.Null(GameObject.Find("Fast Forward Button/Block"));
        Assert.Null(GameObject.Find("Pause Button/Block"));

        string paused = GameRun.Do("click Pause Button", "show");
        // The position is sampled after pausing. With timeScale at 0 it must not move during the
        // following wait.
        float x = Meteo.transform.position.x;
        GameRun.Do("wait 1");
        Assert.Contains("Pause Panel/Pause Label: Paused", paused);
        Assert.Equal(GameManager.EGameState.Paues, Game.m_gameState);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(x, Meteo.transform.position.x);

        string resumed = GameRun.Do("click Resume Button", "show");
        Assert.DoesNotContain("Paused", resumed);
        Assert.Equal(GameManager.EGameState.Start, Game.m_gameState);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Meteo.transform.position.x > x);

        string fast = GameRun.Do("click Fast Forward Button", "show");
        Assert.Equal(Game.fastForward, Time.timeScale);
        // Fixed steps stretch together with timeScale. For example, a fastForward of 3 would make
        // each step 0.06.
        Assert.Equal(0.02f * Game.fastForward, Time.fixedDeltaTime, 5);
        GameRun.Do("click Fast Forward Button");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void FastForwardLastsForTheFlightItWasPressedInAndTheNextThrowsFirstPressSpeedsItUp()
    {
        EnterRun();
        // A second throw shows that the first flight's fast-forward ended and that a new press
        // works again.
        for (int throwNo = 0; throwNo < 2; throwNo++)
        {
            SwingAt(3.5f);
            Assert.True(Until(() => Collision == PunchManager.ECollisionState.eFly, 1f));
            GameRun.Do("wait 0.3", "click Fast Forward Button");
            Assert.Equal(Game.fastForward, Time.timeScale);
            UntilThrowEnds();
            GameRun.Do("wait 0.1");
            Assert.False(Game.m_isFastForward);
            Assert.Equal(1f, Time.timeScale);
        }
    }

    [Fact]
    public void WithoutTapsEachObjectComesTwoSecondsAfterTheLastCostsALifeAndTheRunEndsWithZero()
    {
        EnterRun();
        // Timing is measured from entering the run for the first object and from the end of the
        // previous throw for the rest.
        float previousEnd = Time.time;
        for (int life = 2; life >= 0; life--)
        {
            Assert.True(Until(() => Meteo.m_isLive));
            Assert.Equal(2f, Time.time - previousEnd, 1);
            // The count is already one lower once an object is live. So the first object reads 2
            // even though the HUD started at 3.
            Assert.Equal(life, (int)Game.lifeCount.Value);
            Assert.Equal("MeteoAni1", Meteo.m_meteoAnimationName);
            float x = Meteo.transform.position.x;
            GameRun.Do("wait 1");
            // The object must move more than 5 units toward negative x within one second.
            Assert.True(Meteo.transform.position.x < x - 5f);

            // It gets past BABA, who takes the damage.
            Assert.True(Until(() => !Meteo.m_isLive));
            Assert.Equal(BabaManager.AniState.Damage, BabaManager.Instance.m_aniState);
            Assert.True(BabaManager.Instance.m_baba.GetComponent<Animation>().IsPlaying("damage"));
            UntilThrowEnds();
            previousEnd = Time.time;
        }
        Assert.True(Until(() => GameRun.Screen() == "GameOver", 1f));
        string shown = GameRun.Do("wait 1", "show");
        Assert.Contains("GameOver/Score Label: 0", shown);
        Assert.Contains("GameOver/Meter Label: 0", shown);
        Assert.Contains("Social: ReportScore 0 LEADERBOARD_ID_PLACEHOLDER", Engine.Log);
        // The run that just ended raised the count from 1 to 2.
        Assert.Equal(2, DataManager.Instance.gamePlayCount.Value);
    }

    [Theory]
    [InlineData(3.0f)]
    [InlineData(6.7f)]
    public void ATapSwingsAndTheHitFliesByTimingTimesAngleTimesForceTimesDamageRate(float distance)
    {
        EnterRun();
        SwingAt(distance);
        Assert.Equal(BabaManager.AniState.Go, BabaManager.Instance.m_aniState);
        Assert.True(BabaManager.Instance.m_baba.GetComponent<Animation>().IsPlaying("go"));
        Assert.True(Until(() => Meteo.m_isCollisionPunch, 1f));

        // Both gauges are read as fractions. The tap distances keep timing between 0.4 and 1 and
        // angle between 0.8 and 1.
        float t = Game.timingCount / 100f, a = Game.angleCount / 100f;
        Assert.InRange(t, 0.4f, 1f);
        Assert.InRange(a, 0.8f, 1f);
        Assert.InRange(MeteoBody.velocity.magnitude, ExpectedSpeed() * 0.97f, ExpectedSpeed() * 1.05f);
        Assert.True(MeteoBody.velocity.x > 0 && MeteoBody.velocity.y > 0);
        // Example: t 0.9 and a 0.95 sum to 1.85, a perfect hit. t 0.85 and a 0.9 sum to 1.75,
        // which is not.
        bool perfect = t + a >= 1.8f;
        Assert.Equal(perfect, Game.m_isPerfectHit);
        if (perfect)
        {
            // The perfect hit's slow motion: 1 % speed for 0.016 s of game time, then flight.
            Assert.Equal(PunchManager.ECollisionState.eSlow, Collision);
            Assert.Equal(0.01f, Time.timeScale);
            // At 1 % speed, 0.016 s of game time takes 1.6 s. So the hit is still slow after 1.4 s
            // and flying after a further 0.3 s.
            GameRun.Do("wait 1.4");
            Assert.Equal(PunchManager.ECollisionState.eSlow, Collision);
            GameRun.Do("wait 0.3");
        }
        Assert.Equal(PunchManager.ECollisionState.eFly, Collision);
        Assert.Equal(1f, Time.timeScale);
        GameRun.Do("wait 0.5");
        // Half a second into the flight, Baba is back to idle.
        Assert.Equal(BabaManager.AniState.Idle, BabaManager.Instance.m_aniState);
    }

    [Theory]
    [InlineData(6.7f, false)]
    [InlineData(3.0f, true)]
    public void AHitFarOffTheLaunchLineGetsTheFloorAngleGaugeAndAShortLandingAngersBaba(float distance, bool short_)
    {
        EnterRun();
        // The GideLine right under the fist: the hit comes in ~25° off the line it and the fist make.
        GameObject.Find("GideLine").transform.position = Fist + new Vector3(0f, -3f, 0f);
        SwingAt(distance);
        Assert.True(Until(() => Meteo.m_isCollisionPunch, 1f));
        Assert.Equal(40, Game.angleCount);
        Assert.False(Game.m_isPerfectHit);
        Assert.InRange(MeteoBody.velocity.magnitude, ExpectedSpeed() * 0.97f, ExpectedSpeed() * 1.05f);

        Assert.True(Until(() => !Meteo.m_isLive));
        // A landing counts as short when the object stops with x under 25.
        Assert.Equal(short_, Meteo.transform.position.x < 25f);
        Assert.Equal(short_ ? BabaManager.AniState.Damage : BabaManager.AniState.Idle, BabaManager.Instance.m_aniState);
        // power level 0: 0 × 3 + 6
        Assert.Equal(short_ ? 6f : 0f, Game.m_curAngryGuage);
    }

    [Fact]
    public void FlightScoresTheDistanceWithTheBonusTheCamerasFollowAndReturnAndTheRunTotalAddsUp()
    {
        EnterRun(() =>
        {
            DataManager.Instance._achevieCount.Value = 10;
            DataManager.Instance._reAchvieCount.Value = 4;
        });
        Vector3 camera = Camera.main.transform.position;
        // With 10 and 4 the bonus is 1 + 0.03 + 0.002 = 1.032.
        float bonus = 1 + (10 * 0.003f) + (4 * 0.0005f);
        long total = 0;
        for (int throwNo = 0; throwNo < 2; throwNo++)
        {
            SwingAt(3.5f);
            GameRun.Do("wait 1");
            float x = Meteo.transform.position.x;
            // Distance is measured from x 3.5. For example, x 53.5 gives 50 × 10 × 1.032 = 516 m.
            Assert.Equal((int)((x - 3.5f) * 10 * bonus), (int)Game.distance.Value);
            Assert.True(Camera.main.transform.position.x > camera.x + 5f);
            Assert.Contains("Game/Distance Label: " + Game.distance.Value.ToString("#,0") + " m", GameRun.Do("show"));

            // It rolls to a stop on the ground: the throw ends there and counts.
            Assert.True(Until(() => !Meteo.m_isLive));
            // A height under 2.1 and a horizontal speed under 0.05 mean the object rests on the
            // ground.
            Assert.True(Meteo.transform.position.y < 2.1f && MeteoBody.velocity.x < 0.05f);
            long distance = Game.distance.Value;
            Assert.Equal((int)((Meteo.transform.position.x - 3.5f) * 10 * bonus), (int)distance);
            UntilThrowEnds();
            GameRun.Do("wait 0.1");
            Assert.Equal(camera, Camera.main.transform.position);
            // The camera returns to its start and the live distance resets once the object is
            // cleared.
            Assert.Equal(0L, Game.distance.Value);
            // Banked when the object is cleared, 0.5 s after it stopped (it may creep a metre).
            Assert.InRange(Game.sumDistance.Value - total, distance, distance + 1);
            total = Game.sumDistance.Value;
        }
        // Two throws cost two of the three lives.
        Assert.Equal(1L, Game.lifeCount.Value);
    }

    [Fact]
    public void ATappedRunEndsOnTheGameOverScreenWithItsRecordsKeptAcrossARestart()
    {
        string prefs = EnterRun();
        long banked = 0;
        // Three throws use up all three lives, since each object costs one when it comes.
        for (int i = 0; i < 3; i++)
        {
            SwingAt(3.5f);
            UntilThrowEnds();
            GameRun.Do("wait 0.1");
            Assert.True(Game.sumDistance.Value > banked);
            banked = Game.sumDistance.Value;
        }
        // Three hits, none perfect: no boss, the run ends.
        Assert.True(Until(() => GameRun.Screen() == "GameOver", 1f));
        string shown = GameRun.Do("wait 1", "show");
        int total = (int)Game.sumDistance.Value, best = (int)Game.highDistance.Value;
        Assert.Equal(banked, total);
        // Three throws add up to the total, so the best single throw is at least a third of it.
        Assert.InRange(best, total / 3, total);
        Assert.Contains("GameOver/Score Label: " + total.ToString("#,0"), shown);
        Assert.Contains("GameOver/Meter Label: " + best.ToString("#,0"), shown);
        Assert.Contains("GameOver/Get AP Label: " + Game.getRuby.Value, shown);
        Assert.Contains("GameOver/Sum Distance Bonus Label: Bonus 0 m", shown);
        Assert.Contains("Social: ReportScore " + total + " LEADERBOARD_ID_PLACEHOLDER", Engine.Log);
        int rubies = (int)Game.getRuby.Value;

        // Back on the game-over screen asks for confirmation, and Submit then requests that the
        // app quit.
        Assert.Contains("popup: UI Popup Ok Cancel", GameRun.Do("back", "wait 0.5", "show"));
        GameRun.Do("click Submit Button");
        Assert.True(Engine.QuitRequested);

        // Booting again on the saved prefs must bring back the records and the weekly bests the
        // run wrote.
        GameRun.Start(prefs);
        DataManager data = DataManager.Instance;
        Assert.Equal(total, data.highSumDistance.Value);
        Assert.Equal(best, data.highDistance.Value);
        Assert.Equal(rubies, data.highGetRuby.Value);
        Assert.Equal(total, data._weeklyHighSumDistance.Value);
        Assert.Equal(best, data._weeklyHighDistance.Value);
        Assert.Equal(2, data.gamePlayCount.Value);
    }

    [Theory]
    [InlineData("click Ready Button", "screen: Store")]
    [InlineData("click Home Button", "screen: MainMenu")]
    [InlineData("click Replay Button", "Game/Life Label: 3")]
    public void TheGameOverButtonsLeadOn(string command, string expected)
    {
        EnterRun();
        // With one life left, the next object ends the run even without a tap.
        Game.lifeCount.Value = 1;
        Assert.True(Until(() => GameRun.Screen() == "GameOver"));
        Assert.Contains(expected, GameRun.Do("wait 1", command, "wait 2", "show"));
    }

    [Theory]
    [InlineData(3, 1, 2, 129)]
    [InlineData(2, 6, 0, 142)]
    public void PunchForceComesFromThePowerSkillAndTheSkin(int power, int skin, int unlock, int force)
    {
        EnterRun(() =>
        {
            DataManager.Instance.powerSkillLevel.Value = power;
            DataManager.Instance.curCharMode.Value = skin;
            DataManager.Instance.SetSkinUnlock(skin, unlock);
        });
        Assert.Equal(force, Game.m_punchForce);
        // The maximum angry gauge grows by 9 per power level, for example 3 × 9 + 20 = 47.
        Assert.Equal(power * 9 + 20, Game.m_maxAngryGuage);
    }

    [Fact]
    public void ChoosingASkinRebuildsBabaAndItsForceCountsInTheNextRun()
    {
        GameRun.Start();
        DataManager.Instance.gamePlayCount.Value = 1;
        DataManager.Instance.SetSkinUnlock(4, 3);
        // Before a skin is chosen, the built Baba is the Giant one.
        Assert.Equal("Giant BABA(Clone)", BabaManager.Instance.m_baba.name);
        // The checkbox sets the mode to 4 and rebuilds Baba within 0.1 s, before the run starts.
        GameRun.Do("click Week Close", "click Start Button", "wait 2", "click Skin Tap", "click Gang Checkbox", "wait 0.1");
        Assert.Equal(4, DataManager.Instance.curCharMode.Value);
        Assert.Equal("Gang BABA(Clone)", BabaManager.Instance.m_baba.name);
        GameRun.Do("click Game Start Button", "wait 1");
        // Alien (index 4) at unlock 3: 120 + 2 × 6
        Assert.Equal(132, Game.m_punchForce);
    }

    [Theory]
    [InlineData(0, "Meteo Parent:MeteoAni1")]
    [InlineData(2, "Meteo Parent:MeteoAni1,Meteo Parent:MeteoAni2")]
    [InlineData(3, "Meteo Parent:MeteoAni1,Meteo Parent:MeteoAni2,Drum Parent:DrumAni1,Drum Parent:DrumAni2,Pumpkin Parent:MeteoAni1,Pumpkin Parent:MeteoAni2")]
    [InlineData(6, "*")]
    public void TheObjectIsChosenByThePowerLevel(int power, string allowed)
    {
        EnterRun(() => DataManager.Instance.powerSkillLevel.Value = power);
        // Nine lives keep the run going through all eight objects.
        Game.lifeCount.Value = 9;
        var seen = new System.Collections.Generic.HashSet<string>();
        for (int i = 0; i < 8; i++)
        {
            // The rockets come as a pair, the real one and a comet beside it: either is counted.
            FallingObject coming = null;
            // The test takes the first live object that is not parked at −40. Of a rocket pair,
            // either one may be found first.
            Assert.True(Until(() => (coming = UnityEngine.Object.FindObjectsOfType<FallingObject>().FirstOrDefault(f => f.m_isLive && f.transform.position.x != -40f)) != null));
            seen.Add(coming.name + ":" + coming.m_meteoAnimationName);
            // The loop waits until no object is live, so each object is counted once.
            Assert.True(Until(() => UnityEngine.Object.FindObjectsOfType<FallingObject>().All(f => !f.m_isLive)));
        }
        // At power 6 the test only requires that one higher-tier object shows up among the eight.
        if (allowed == "*")
            Assert.Contains(seen, s => s.StartsWith("Roket") || s.StartsWith("UFO") || s.StartsWith("Bug"));
        else
            Assert.Subset(new System.Collections.Generic.HashSet<string>(allowed.Split(',')), seen);
        // From power 2 upward, the eight objects must include more than one kind.
        Assert.True(power < 2 || seen.Count > 1);
    }

    [Theory]
    [InlineData(10)]
    public void TheFirstGroundBounceFollowsTheBounceSkill(int level)
    {
        EnterRun(() => DataManager.Instance.bounceSkillLevel.Value = level);
        // Level 10 gives 0.2 + 10 × 0.05 = 0.7.
        Assert.Equal(0.2f + level * 0.05f, Game.m_bouncyVal, 4);
        SwingAt(3.5f);
        Assert.True(Until(() => Meteo.m_isCollisionPunch, 1f));
        Vector3 before = MeteoBody.velocity;
        // The last downward velocity is kept. The wait ends on the first frame that moves upward
        // after moving down, which is the bounce.
        Assert.True(Until(() => { if (MeteoBody.velocity.y < 0) before = MeteoBody.velocity; return MeteoBody.velocity.y > 0 && before.y < 0; }));
        Vector3 after = MeteoBody.velocity;
        // A bounce keeps 83–86 % of the horizontal speed.
        Assert.InRange(after.x / before.x, 0.83f, 0.86f);
        // The vertical rebound follows the bounce value. For example, 0.7 allows ratios from 0.67
        // to 0.71.
        Assert.InRange(after.y / -before.y, Game.m_bouncyVal - 0.03f, Game.m_bouncyVal + 0.01f);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(2)]
    public void MammothsPlacedAheadPushTheObjectThenHideAfterAsManyHitsAsTheLevel(int level)
    {
        EnterRun(() => DataManager.Instance.mammothSkillLevel.Value = level);
        MammothManager mammoths = MammothManager.Instance;
        Assert.True(Until(() => Meteo.m_isLive));
        // The mammoths count as shown only when every one has its Box001 renderer enabled.
        Func<bool> shown = () => mammoths.m_mammoths.All(m => m.transform.Find("Box001").GetComponent<Renderer>().enabled);
        Assert.Equal(level > 0, shown());
        float force = Game.m_punchForce;
        // For example, a force of 120 places the first mammoth between x 206 and 256.
        if (level > 0) Assert.InRange(mammoths.m_mammoths[0].transform.position.x, force * 1.05f + 80f, force * 1.05f + 130f);

        // A perfect hit flies far enough to meet them.
        SwingAt(6.7f);
        float vx = 0f;
        // vx keeps the speed from the last frame before the first mammoth contact. The wait ends
        // on that contact or when the object dies.
        bool met = Until(() => { if (mammoths.m_momothCollisionCount == 0) vx = MeteoBody.velocity.x; return mammoths.m_momothCollisionCount > 0 || !Meteo.m_isLive; });
        Assert.Equal(level > 0, met && Meteo.m_isLive);
        if (level == 0) return;
        // The push sets the vertical speed to about 27 and adds more than 13 to the horizontal
        // speed.
        Assert.Equal(27f, MeteoBody.velocity.y, 0);
        Assert.True(MeteoBody.velocity.x > vx + 13f);
        Assert.True(UIGame.Instance.m_focusEffect.activeSelf);
        GameRun.Do("wait 1.5");
        // After this one hit, the mammoths stay shown only when the level is above 1.
        Assert.Equal(level > 1, shown());
    }
}
