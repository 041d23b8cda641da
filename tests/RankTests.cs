using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

/// <summary>
/// The weekly ranking: the game-over screen's Rank button, the rank screen and its prize list, against
/// the ranking stand-in started in-process on a free port for each test. The WWW stand-in makes a client
/// per request, so pointing HttpClient.DefaultProxy at the stand-in reaches it (as http_proxy does for
/// the start); the old proxy is put back afterwards.
/// </summary>
public class RankTests : IDisposable
{
    // Last week's ranks (total, best) of p01..p07 and the rubies each tier pays.
    static readonly int[][] Tiers =
    {
        new[] { 3, 4, 45000, 30000 }, new[] { 25, 26, 30000, 20000 }, new[] { 100, 101, 20000, 15000 },
        new[] { 300, 301, 15000, 10000 }, new[] { 500, 501, 10000, 5000 }, new[] { 1000, 1001, 5000, 2500 },
        new[] { 1, 0, 45000, 2500 },
    };
    static readonly Color Highlight = new Color32(255, 255, 196, 255);

    readonly RankServer.Server m_server;
    readonly IWebProxy m_oldProxy = HttpClient.DefaultProxy;

    // Fifty players p01..p50 ("P01"..), total 100000 − 1000·i and best 10000 − 100·i, so ranks follow i.
    public RankTests()
    {
        string[] players = Enumerable.Range(1, 50).Select(i =>
        {
            string prize = i <= Tiers.Length ? ",\"prize\":1,\"lastSumDistRank\":" + Tiers[i - 1][0] + ",\"lastDistRank\":" + Tiers[i - 1][1] : "";
            string eventPrize = i == 1 ? ",\"eventPrize\":2" : "";
            return "{\"id\":\"p" + i.ToString("00") + "\",\"name\":\"P" + i.ToString("00") + "\",\"sumDistance\":" + (100000 - 1000 * i)
                + ",\"distance\":" + (10000 - 100 * i) + prize + eventPrize + "}";
        }).ToArray();
        string seed = Path.Combine(Path.GetTempPath(), "rank-seed-" + Guid.NewGuid().ToString("N") + ".json");
        File.WriteAllText(seed, "[" + string.Join(",", players) + "]");
        m_server = RankServer.Server.Start(0, seed);
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + m_server.Port);
    }

    public void Dispose()
    {
        m_server.Stop();
        HttpClient.DefaultProxy = m_oldProxy;
    }

    [Fact]
    public void RankButtonPostsTheWeeklyBestsAndSlidesToTheTableWithThePlayerHighlighted()
    {
        // p30 (70000 m) beat 95500 m earlier this week; the run itself scores nothing.
        string shown = ToRankScreen("p30", 95500, 9550);
        Assert.Equal("Rank", GameRun.Screen());
        Assert.Equal("5 Rank (10%)", Shown(shown, "Rank Panel Manager/Sum Distance Rank Label"));
        Assert.Equal("95,500m", Shown(shown, "Rank Panel Manager/Sum Distance Score Label"));
        Assert.Equal("5 Rank (10%)", Shown(shown, "Rank Panel Manager/Distance Rank Label"));
        Assert.Equal(new[] { "4", "P04", "96,000" }, Row(shown, 4));
        Assert.Equal(new[] { "5", "P30", "95,500" }, Row(shown, 5));
        Assert.Equal(new[] { "25", "P24", "76,000" }, Row(shown, 25));
        Assert.Equal(Highlight, Bar(5));
        Assert.Equal(Color.white, Bar(4));
        // The countdown to the week's end ticks.
        string countdown = Shown(shown, "Rank Panel Manager/Remaining Time Label");
        Assert.Matches(@"^[0-6] Days \d\d:\d\d:\d\d$", countdown);
        Assert.NotEqual(countdown, Shown(GameRun.Do("wait 2", "show"), "Rank Panel Manager/Remaining Time Label"));
    }

    [Fact]
    public void AFailedPostOffersARetryAndLeavingShowsNoInternet()
    {
        ToGameOver("p30", 0, 0);
        m_server.Stop();
        string shown = GameRun.Do("click Rank Button", "wait 1", "show");
        Assert.Contains("popup: UI Popup Ok Cancel", shown);
        Assert.Contains("Title: " + Localization.instance.Get("Try Register?"), shown);
        shown = GameRun.Do("click Submit Button", "wait 1", "show");
        Assert.Contains("UpdateScore", shown);
        Assert.Contains("popup: UI Popup Ok Cancel", shown);
        Assert.Equal("GameOver", GameRun.Screen());
        shown = GameRun.Do("click Cancel Button", "wait 1", "show");
        Assert.Equal("Rank", GameRun.Screen());
        Assert.Contains("No Internet/No Internet Label", shown);
        Assert.DoesNotContain("Rank Panel Manager", shown);
    }

    [Fact]
    public void ANewDeviceRegistersAFreeNameAfterATakenOne()
    {
        string shown = ToRankScreen(null, 0, 0);
        Assert.Contains("Name Input/Explan Label: " + Localization.instance.Get("InputIDExplan"), shown);
        shown = GameRun.Do("type Input P02", "click Register Button", "wait 1", "show");
        Assert.DoesNotMatch(@"(?m)^Register\r?$", shown);
        Assert.Contains("Name Input/Explan Label", shown);
        shown = GameRun.Do("type Input Newbie", "click Register Button", "wait 1", "show");
        Assert.DoesNotContain("Name Input/", shown);
        // 51st of 51 (0 m), alone on the third page, highlighted.
        Assert.Equal("51th (102%)", Shown(shown, "Rank Panel Manager/Sum Distance Rank Label"));
        Assert.Equal(new[] { "51", "Newbie", "0" }, Row(shown, 1));
        Assert.Equal(new[] { "-", "-", "-" }, Row(shown, 2));
        Assert.Equal(Highlight, Bar(1));
    }

    [Fact]
    public void LastWeeksRankPaysItsTierOnceAndTheEventPrizePaysAngryItems()
    {
        string shown = ToRankScreen("p01", 0, 0);
        Assert.Contains("Event Prize Label: Received The Angry Mode Items 2x", shown);
        Assert.Equal(2, DataManager.Instance.angryModeItemCount.Value);
        for (int i = 0; i < Tiers.Length; i++)
        {
            // The same screen asks again as another of the seeded players.
            if (i > 0)
            {
                PlayerPrefs.SetString("id", "p0" + (i + 1));
                shown = GameRun.Do("click My Rank Button", "wait 1", "show");
            }
            Assert.Equal("Total Distance : Top " + Tiers[i][0], Shown(shown, "Prize List/Sum Distance Rank Label"));
            Assert.Equal("Best Distance : Top " + Tiers[i][1], Shown(shown, "Prize List/Distance Rank Label"));
            Assert.Equal("Prize " + Tiers[i][2], Shown(shown, "Prize List/Sum Distance Prize Label"));
            Assert.Equal("Prize " + Tiers[i][3], Shown(shown, "Prize List/Distance Prize Label"));
            Assert.Equal("Receive Prize", Shown(shown, "Prize OK Button/Label"));
        }
        int rubies = GameRun.Rubies;
        shown = GameRun.Do("click Prize OK Button", "wait 1", "show");
        Assert.DoesNotContain("Prize List/", shown);
        Assert.Equal(rubies + 45000 + 2500, GameRun.Rubies);
        // Claimed: the list only closes now, and the server no longer offers it or the event items.
        shown = GameRun.Do("click Prize List Button", "show", "click Prize OK Button", "click My Rank Button", "wait 1", "show");
        Assert.Contains("Prize OK Button/Label: OK", shown);
        Assert.DoesNotContain("Receive Prize", shown);
        Assert.Equal(rubies + 47500, GameRun.Rubies);
        Assert.Equal(2, DataManager.Instance.angryModeItemCount.Value);
        Assert.Empty(Engine.Log.FindAll(line => line.StartsWith("Error")));
    }

    [Fact]
    public void OverScrollTurnsPagesAndTheButtonsAndTogglesReload()
    {
        string shown = ToRankScreen("p30", 0, 0);
        Assert.Equal(new[] { "30", "P30", "70,000" }, Row(shown, 5));
        Assert.Equal(new[] { "50", "P50", "50,000" }, Row(shown, 25));
        Assert.Equal(Highlight, Bar(5));
        // Scrolled so the player's row sits two rows from the top.
        Assert.Equal(88f, GameObject.Find("Lank Grid Panel").transform.localPosition.y, 1);
        // Past the bottom of the last page: nothing follows; past the top: the page before.
        Assert.Equal("26", Row(GameRun.Do("drag User 1 1000", "wait 1", "show"), 1)[0]);
        Assert.Equal(880f, GameObject.Find("Lank Grid Panel").transform.localPosition.y, 1);
        shown = GameRun.Do("drag User 1 -1000", "wait 1", "show");
        Assert.Equal(new[] { "1", "P01", "99,000" }, Row(shown, 1));
        Assert.Equal(Color.white, Bar(5));
        Assert.Equal(0f, GameObject.Find("Lank Grid Panel").transform.localPosition.y, 1);
        // Past the top of the first page: nothing before; past its bottom: the next page.
        Assert.Equal("1", Row(GameRun.Do("drag User 1 -100", "wait 1", "show"), 1)[0]);
        Assert.Equal("26", Row(GameRun.Do("drag User 1 1000", "wait 1", "show"), 1)[0]);
        Assert.Equal("1", Row(GameRun.Do("click Top Rank Button", "wait 1", "show"), 1)[0]);
        Assert.Equal("30", Row(GameRun.Do("click My Rank Button", "wait 1", "show"), 5)[0]);
        shown = GameRun.Do("click Hight Distance Toggle", "wait 1", "show");
        Assert.Equal(new[] { "30", "P30", "7,000" }, Row(shown, 5));
        shown = GameRun.Do("click Sum Distance Toggle", "wait 1", "show");
        Assert.Equal(new[] { "30", "P30", "70,000" }, Row(shown, 5));
        Assert.Empty(Engine.Log.FindAll(line => line.StartsWith("Error")));
    }

    [Fact]
    public void RequestsMadeWithoutCallbacksEndQuietlyWhetherTheyPassOrFail()
    {
        GameRun.Start();
        WWWRankManager rank = WWWRankManager.Instance;
        Engine.Log.Clear();
        // A taken name, a score registered and updated; then the same and an id check, the stand-in stopped.
        for (int pass = 0; pass < 2; pass++)
        {
            if (pass == 1)
            {
                m_server.Stop();
                rank.ContainsIdWrap("p01");
                GameRun.Do("wait 1");
            }
            rank.ContainsNameWrap("P02");
            GameRun.Do("wait 1");
            rank.RegisterScoreWrap("p60", "P60", 200, 100);
            GameRun.Do("wait 1");
            rank.UpdateScoreWrap("p60", 400, 200);
            GameRun.Do("wait 1");
            Assert.DoesNotContain(Engine.Log, line => line.Contains("Exception"));
            Assert.Null(rank._www);
        }
    }

    [Theory]
    [InlineData("back", "MainMenu")]
    [InlineData("click Rank Ready Button", "Store")]
    [InlineData("click Rank Tutorial Button", "Game")]
    public void TheRankScreenLeavesAsWritten(string command, string screen)
    {
        ToRankScreen("p30", 0, 0);
        GameRun.Do(command, "wait 1");
        Assert.Equal(screen, GameRun.Screen());
        Assert.Equal(command.Contains("Tutorial"), GameManager.Instance.isTutorialState);
    }

    // A run on a fresh save with one game played and these weekly bests, lives left to run out.
    static void ToGameOver(string id, int weeklySum, int weeklyBest)
    {
        GameRun.Start();
        DataManager.Instance.gamePlayCount.Value = 1;
        DataManager.Instance._weeklyHighSumDistance.Value = weeklySum;
        DataManager.Instance._weeklyHighDistance.Value = weeklyBest;
        if (id != null) PlayerPrefs.SetString("id", id);
        GameRun.Do("click Week Close", "click Start Button", "wait 1", "click Game Start Button", "wait 20");
        Assert.Equal("GameOver", GameRun.Screen());
    }

    static string ToRankScreen(string id, int weeklySum, int weeklyBest)
    {
        ToGameOver(id, weeklySum, weeklyBest);
        return GameRun.Do("click Rank Button", "wait 1", "show");
    }

    static string Shown(string shown, string label)
    {
        string line = shown.Split('\n').FirstOrDefault(l => l.StartsWith("  " + label + ": "));
        Assert.True(line != null, label + " not shown");
        return line.Substring(label.Length + 4).TrimEnd('\r');
    }

    // Rank, name and score of row "User n".
    static string[] Row(string shown, int n)
    {
        return new[] { "Rank", "Name", "Score" }.Select(l => Shown(shown, "User " + n + "/" + l + " Label")).ToArray();
    }

    static Color Bar(int n)
    {
        return GameObject.Find("User " + n + "/Sprite (bar1)").GetComponent<UISprite>().color;
    }
}
