/*
 * Drives a fresh game through GameRun's scripted commands and checks the results in three places:
 * the lines written to Engine.Log, the ruby balance and the UI components it finds by path.
 * Billing tests switch the purchasing module's paid answer on with AnswerPaidForTest and switch it
 * back in a finally block. Ad tests count the "Ads:" log lines as they pile up over a run. Counts
 * read straight after GameRun.Start assume the log holds only the current run's lines.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// The ruby tab's packs through the billing stand-in, the rewarded ads that pay, the interstitial
/// count and the banner, through the host's scene and its typed commands.
/// </summary>
public class ShopAndAdsTests
{
    /// <summary>
    /// These arrays are parallel: index i gives the product id logged for "Ruby Pack i+1" and the
    /// rubies that pack adds. For example, pack 3 is ruby_90000 and adds 90000.
    /// </summary>
    static readonly string[] Products = { "ruby_15000", "ruby_50000", "ruby_90000", "ruby_200000", "ruby_700000" };
    static readonly int[] PackRubies = { 15000, 50000, 90000, 200000, 700000 };

    // Boots a fresh game and leaves the week popup for the store (skill tab).
    static void ToStore()
    {
        GameRun.Start();
        GameRun.Do("click Week Close", "wait 0.5", "click Start Button", "wait 2");
        // The test stops here if the boot clicks land on any screen but the store, rather than
        // failing later on a click that finds nothing.
        Assert.Equal("Store", GameRun.Screen());
    }

    static int Logged(string text)
    {
        // This matches the text anywhere in a line. "purchase ruby_15000 paid" does not match
        // "purchase ruby_15000 not paid", because "not " sits between the id and "paid", so paid
        // and unpaid lines are counted apart.
        return Engine.Log.FindAll(line => line.Contains(text)).Count;
    }

    static float Fill(string adsButton)
    {
        // GameObject.Find resolves the path only for an active object, so a hidden button makes
        // GetComponent throw rather than return a fill. The tests read a fill of 1 as the ad being
        // ready.
        return GameObject.Find(adsButton + "/Cool Time").GetComponent<UISprite>().fillAmount;
    }

    [Fact]
    public void UnpaidStoreRefusesEveryPackAndTheRubiesStayPut()
    {
        ToStore();
        GameRun.Rubies = 1000;
        GameRun.Do("click AP Tap", "wait 0.5");
        // The ruby tab opened from AP Tap shows only packs 1 to 4 (see the last test), so the loop
        // stops at four.
        for (int i = 0; i < 4; i++)
        {
            GameRun.Do("click Ruby Pack " + (i + 1));
            Assert.Equal(1, Logged("Billing: purchase " + Products[i] + " not paid"));
        }
        // Every Billing line must end in "not paid", which shows that no purchase went through
        // while the paid answer was off.
        Assert.DoesNotContain(Engine.Log, line => line.StartsWith("Billing") && !line.EndsWith("not paid"));
        Assert.Equal(1000, GameRun.Rubies);
        // The short wait lets the label refresh, so the check confirms the displayed balance also
        // stayed at 1000.
        Assert.Contains("Store AP Label: 1000", GameRun.Do("wait 0.1", "show"));
    }

    [Fact]
    public void PaidStoreAddsExactlyThePackBought()
    {
        ToStore();
        // The skin popup's Get Rubies opens the ruby tab (its toggle set in code), all five packs shown.
        GameRun.Do("click Skin Tap", "wait 0.5", "click Zombie Checkbox", "wait 0.5", "click Submit Button", "wait 0.5");
        // The finally block switches the paid answer back off even if an assert fails, so later
        // tests don't buy for free.
        StandardPurchasingModule.AnswerPaidForTest(true);
        try
        {
            for (int i = 0; i < 5; i++)
            {
                int before = GameRun.Rubies;
                GameRun.Do("click Ruby Pack " + (i + 1));
                Assert.Equal(1, Logged("Billing: purchase " + Products[i] + " paid"));
                // The test compares the balance before and after each click, so the check holds
                // whatever the balance was when the pack was bought.
                Assert.Equal(PackRubies[i], GameRun.Rubies - before);
            }
        }
        finally
        {
            StandardPurchasingModule.AnswerPaidForTest(false);
        }
        GameRun.Do("click Ruby Pack 1");
        Assert.Equal(1, Logged("Billing: purchase ruby_15000 not paid"));
        // The balance is 15000+50000+90000+200000+700000 = 1055000 from a fresh start at 0, and
        // the unpaid click after the finally block adds nothing.
        Assert.Equal(1055000, GameRun.Rubies);
    }

    [Fact]
    public void MenuOptionAndRubyTabAdsEachPayTwoThousand()
    {
        GameRun.Start();
        GameRun.Do("click Week Close", "wait 0.5", "click Ads Button");
        // The three ad buttons (menu, option popup, ruby tab) each add 2000, giving 2000, then
        // 4000, then 6000.
        Assert.Equal(2000, GameRun.Rubies);
        GameRun.Do("click Option Button", "wait 0.5", "click Ads");
        Assert.Equal(4000, GameRun.Rubies);
        GameRun.Do("click Option Close", "wait 0.5", "click Start Button", "wait 2", "click AP Tap", "wait 0.5", "click Free AP Button");
        Assert.Equal(6000, GameRun.Rubies);
        Assert.Equal(3, Logged("Ads: rewarded video shown"));
        // A new video is loaded after each one shown (one at the logo's start, one at its end).
        Assert.Equal(5, Logged("Ads: rewarded video loaded"));
    }

    [Fact]
    public void AchievementDoublePlaysTheAdAndPaysTwoThousand()
    {
        GameRun.Start();
        // Setting the counter to its target of 80 makes achievement row 0 claimable.
        DataManager.Instance._clashPelicanCount.Value = 80;
        GameRun.Do("click Week Close", "wait 0.5", "click Start Button", "wait 2", "click Acheive Tap", "wait 0.5",
            "click Acheive Row 0/Acheive Result", "wait 0.5");
        Assert.Equal("UI Popup Ads", UIController.Instance.m_popup.name);
        // The claim popup's Double button plays a rewarded video and pays 2000. In StoreTests the
        // plain Submit pays 1000.
        GameRun.Do("click Double Button", "wait 0.5");
        Assert.Equal(1, Logged("Ads: rewarded video shown"));
        Assert.Equal(2000, GameRun.Rubies);
        // The claim is recorded and the row starts over.
        Assert.Equal(2, PlayerPrefs.GetInt("ClashPelicanAcheive0"));
        Assert.Equal(0, DataManager.Instance._clashPelicanCount.Value);
    }

    [Fact]
    public void RegisteredAdButtonsShowReadyAndLeftOnesAreNotTouched()
    {
        GameRun.Start();
        GameRun.Do("click Week Close", "wait 0.5");
        // The menu button's fill is zeroed first, so the 1 read later shows that the refresh set
        // it.
        GameObject.Find("Ads Button/Cool Time").GetComponent<UISprite>().fillAmount = 0f;
        // Opening the option popup registers its Ads and refreshes every registered button.
        GameRun.Do("click Option Button", "wait 0.5");
        Assert.Equal(1f, Fill("Ads Button"));
        Assert.Equal(1f, Fill("UI Popup Option/Ads"));
        GameRun.Do("click Option Close", "wait 0.5", "click Start Button", "wait 2");
        // The menu is gone (OnDisable unregistered its button): opening the ruby tab fills only its own.
        UISprite menuFill = GameObject.Find("UI Root").transform.Find("MainMenu/Menu/Ads Button/Cool Time").GetComponent<UISprite>();
        menuFill.fillAmount = 0f;
        GameRun.Do("click AP Tap", "wait 0.5");
        Assert.Equal(1f, Fill("Free AP Button"));
        Assert.Equal(0f, menuFill.fillAmount);
    }

    [Fact]
    public void BannerShowsWhileAPopupIsOpen()
    {
        GameRun.Start();
        // The log counts are cumulative. The banner is shown at boot, hidden when the week popup
        // closes, shown for the option popup and hidden again when it closes.
        Assert.Equal(1, Logged("Ads: banner shown"));
        GameRun.Do("click Week Close", "wait 0.5");
        Assert.Equal(1, Logged("Ads: banner hidden"));
        GameRun.Do("click Option Button", "wait 0.5");
        Assert.Equal(2, Logged("Ads: banner shown"));
        Assert.Equal(1, Logged("Ads: banner hidden"));
        GameRun.Do("click Option Close", "wait 0.5");
        Assert.Equal(2, Logged("Ads: banner hidden"));
    }

    [Fact]
    public void InterstitialShowsOnTheSecondGameOverAndEveryThirdAfter()
    {
        GameRun.Start();
        DataManager.Instance.gamePlayCount.Value = 1;
        GameRun.Do("click Week Close", "wait 0.5", "click Start Button", "wait 2", "click Game Start Button", "wait 1");
        // The game-overs here are numbered 1 to 5, and the interstitial count rises on the 2nd and
        // the 5th: the second game-over, then the third after it.
        int[] expected = { 0, 1, 1, 1, 2 };
        for (int i = 0; i < expected.Length; i++)
        {
            // One life left, so the next object that gets past ends the run.
            Assert.Equal("Game", GameRun.Screen());
            GameManager.Instance.lifeCount.Value = 1;
            GameRun.Do("wait 6");
            Assert.Equal("GameOver", GameRun.Screen());
            Assert.Equal(expected[i], Logged("Ads: interstitial shown"));
            // Replay must return to the Game screen, which the next pass of the loop checks first.
            GameRun.Do("click Replay Button", "wait 1");
        }
    }

    [Fact]
    public void RubyTabHidesThePacksFromIndexFourAndLeftRightMoveTheSkinCamera()
    {
        ToStore();
        GameRun.Do("click AP Tap", "wait 0.5");
        for (int i = 1; i <= 4; i++)
        {
            Assert.NotNull(GameObject.Find("Ruby Pack " + i));
        }
        // GameObject.Find cannot see pack 5, and GameRun.Do reports the click as "no active
        // object".
        Assert.Contains("no active object Ruby Pack 5", GameRun.Do("click Ruby Pack 5"));
        Transform camera = GameObject.Find("Skin Camera").transform;
        float x = camera.localPosition.x;
        GameRun.Do("click AP Left Button");
        // The skin camera moves in steps of 50: left adds 50 and right subtracts 50. The AP tab's
        // and the Skin tab's arrows move the same camera: x → x+50 → x-50 → x → x-50.
        Assert.Equal(x + 50f, camera.localPosition.x);
        GameRun.Do("click AP Right Button", "click AP Right Button");
        Assert.Equal(x - 50f, camera.localPosition.x);
        GameRun.Do("click Skin Tap", "wait 0.5", "click Skin Left Button");
        Assert.Equal(x, camera.localPosition.x);
        GameRun.Do("click Skin Right Button");
        Assert.Equal(x - 50f, camera.localPosition.x);
    }
}
