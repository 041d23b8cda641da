/*
 * Shows an achievement list and lets the player claim ruby rewards through a popup, optionally
 * doubled by a rewarded ad. Awake pairs the child rows under _acheiveUIParent with the
 * AcheiveManager's entries by index and binds row i's click to the method named _Acheive{i}. On
 * every enable, Initalize redraws each row's tick sprite, text and progress, and wires up the
 * claim button when the target is met and the state is 1 or 2. A click opens a popup whose result
 * goes to the matching OnClickPop{i}. For entries 0–15 a claim sets state 2 (or counts a
 * re-achievement), zeroes the matching DataManager counter and redraws; for entries 16–19 it sets
 * state 3 and greys the button in place.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
/// <summary>
/// Each child row under _acheiveUIParent must contain objects named "Acheive Sprite", "Acheive
/// Label", "Acheive Count Label" and "Acheive Result". Transform.Find returns null for a missing
/// name, and the GetComponent call after it would then throw.
/// </summary>
public class UIAcheive : MonoBehaviour {
    [SerializeField]
    Transform _acheiveUIParent;
    /// <summary>
    /// Filled in Awake with GetChild(i), so _acheivesUI[i] is the row for acheive[i] and for the
    /// _Acheive{i} and OnClickPop{i} methods.
    /// </summary>
    Transform[] _acheivesUI;

    [SerializeField]
    UILabel _bonuseLabel;

    /// <summary>
    /// Holds one NGUI EventDelegate per row, bound by method name in Awake. Initalize adds it to
    /// the row's button only while the button's onClick list is empty.
    /// </summary>
    EventDelegate[] _clickEvents;

    /// <summary>
    /// Filled from _acheivetList in Awake and sized to the list count at that moment. The handlers
    /// read .name and reset .curAmount through this array, and Initalize reads .attribute,
    /// .curAmount and .amount from it.
    /// </summary>
    AcheiveManager.Acheive[] acheive;
    AcheiveManager acheiveManager;
    /// <summary>
    /// Reused for every delegate name built in Awake, and cleared after each one.
    /// </summary>
    StringBuilder stringBuilder = new StringBuilder();

    /// <summary>
    /// Starts at 32. Initalize sets it again on every refresh from the current language, before it
    /// writes the labels.
    /// </summary>
    int FontSize = 32;
	// Use this for initialization
	void Awake ()
    {
        // Takes the singleton when no manager is set. Initalize repeats this fallback because it
        // is public and may be called on its own.
        if (acheiveManager == null)
        {
            acheiveManager = AcheiveManager.Instance;
        }
        // Copies the list entry by entry so the handlers can index entries with fixed numbers such
        // as acheive[3] or acheive[16].
        acheive = new AcheiveManager.Acheive[acheiveManager._acheivetList.Count];

        for (int i = 0; i < acheive.Length; i++)
        {
            acheive[i] = acheiveManager._acheivetList[i];
        }

        // The number of rows comes from the scene hierarchy, not from the achievement count.
        // Initalize indexes both arrays up to _acheivetList.Count, so it expects at least as many
        // rows as entries.
        _acheivesUI = new Transform[_acheiveUIParent.childCount];

        // Sized like _acheivesUI, which gives one delegate per row.
        _clickEvents = new EventDelegate[_acheiveUIParent.childCount];
        for (int i = 0; i < _acheivesUI.Length; i++)
        {
            _acheivesUI[i] = _acheiveUIParent.GetChild(i);
        }

        for (int i = 0; i < _clickEvents.Length; i++)
        {
            // Builds the names "_Acheive0", "_Acheive1" and so on. _Acheive0 to _Acheive19 are
            // declared below, so rows 0–19 have a matching method.
            stringBuilder.Append("_Acheive").Append(i);
            // EventDelegate keeps this component and the method name. When the button fires, NGUI
            // calls the private _Acheive{i} method on this object by that name.
            _clickEvents[i] = new EventDelegate(this, stringBuilder.ToString());
            // Clears the builder so the next name starts fresh. Without it, pass 1 would build
            // "_Acheive0_Acheive1".
            stringBuilder.Remove(0, stringBuilder.Length);
        }
    }


    void Start()
    {
        
    }

    /// <summary>
    /// Uses the culture-aware string.Compare overload, with ignoreCase set to false, so "english"
    /// does not match "English". It returns true only when Compare returns 0.
    /// </summary>
    bool CompareLanguage(string strA, string strB)
    {
        return string.Compare(strA, strB, false).Equals(0);
    }
    /// <summary>
    /// Unity runs Awake before the first OnEnable, so the arrays and delegates exist before this
    /// refresh. Every time the panel is re-enabled, it redraws with the latest counts and states.
    /// </summary>
    void OnEnable()
    {
        
        Initalize();
    }

    /// <summary>
    /// Redraws every row from the manager's current states and the counters in acheive, then writes
    /// the summary label. The claim handlers for entries 0–15 call it after each claim, so it must
    /// run correctly many times: the onClick guard below keeps repeat calls from stacking
    /// delegates.
    /// </summary>
    public void Initalize()
    {

        // Only the exact string "English" lowers the row font size to 28. Any other language uses
        // 32.
        if (CompareLanguage(Localization.instance.currentLanguage, ("English")) == true)
        {
            FontSize = 28;
        }
        else
        {
            FontSize = 32;
        }
        
        // This guards the case where Initalize runs before Awake has set the manager.
        if (acheiveManager == null)
        {
            acheiveManager = AcheiveManager.Instance;
        }

        // Loops over the live list count. Each index i reads acheive[i] and _acheivesUI[i]
        // together.
        for (int i = 0; i < acheiveManager._acheivetList.Count; i++)
        {
            // Any state of 1 or more shows the "Quest_O" sprite; state 0 or below shows "Quest_X".
            // A claimed entry at state 2 or 3 keeps "Quest_O".
            if(acheiveManager.GetAcheiveState(acheive[i].name) >= 1)
                _acheivesUI[i].Find("Acheive Sprite").GetComponent<UISprite>().spriteName = "Quest_O";
            else
                _acheivesUI[i].Find("Acheive Sprite").GetComponent<UISprite>().spriteName = "Quest_X";

            // Sets the size before the text, so a language switch followed by a re-enable resizes
            // every row.
            _acheivesUI[i].Find("Acheive Label").GetComponent<UILabel>().fontSize = FontSize;
            // The entry's attribute is used as the localization key, so the row text follows the
            // current language.
            _acheivesUI[i].Find("Acheive Label").GetComponent<UILabel>().text = Localization.instance.Get(acheive[i].attribute);
            // NGUI markup colors only the current amount, and [-] ends that color. For example,
            // curAmount 3 and amount 10 give "( [0000ff]3[-] / 10 )".
            _acheivesUI[i].Find("Acheive Count Label").GetComponent<UILabel>().text = "( [0000ff]" + acheive[i].curAmount + "[-] / " + acheive[i].amount + " )";
            // The claim button turns on only when progress has reached the target and the state is
            // between 1 and 2. For example, curAmount 10 with amount 10 and state 2 passes. State
            // 3, which entries 16–19 reach after a claim, fails this test, so those buttons are
            // not enabled again here.
            if (acheive[i].curAmount >= acheive[i].amount && acheiveManager.GetAcheiveState(acheive[i].name) >= 1 && acheiveManager.GetAcheiveState(acheive[i].name) <= 2)
            {
                _acheivesUI[i].Find("Acheive Result").GetComponent<UIButton>().isEnabled = true;
                // Redraws the button tint to match the enabled state set on the line before.
                _acheivesUI[i].Find("Acheive Result").GetComponent<UIButton>().UpdateColor(true, false);

                // Adds the row's delegate only once. Without this check, each OnEnable or
                // post-claim refresh would add another copy, and one tap would open several
                // popups.
                if(_acheivesUI[i].Find("Acheive Result").GetComponent<UIButton>().onClick.Count.Equals(0))
                    _acheivesUI[i].Find("Acheive Result").GetComponent<UIButton>().onClick.Add(_clickEvents[i]);
            }

            else if (acheive[i].curAmount < acheive[i].amount)
            {
                // Turns off the collider instead of isEnabled, so the button stops taking clicks,
                // and the next line greys it.
                _acheivesUI[i].Find("Acheive Result").GetComponent<Collider>().enabled = false;
                _acheivesUI[i].Find("Acheive Result").GetComponent<UIButton>().UpdateColor(false,true);
            }
        }

        // The total shows DataManager's _achevieCount over the list size. The bonus adds 0.3 for
        // each achievement and 0.05 for each re-achievement: 10 and 4 give roughly 3 + 0.2 = 3.2,
        // shown as a float followed by " %".
        if (_bonuseLabel != null)
        {
            _bonuseLabel.text = Localization.instance.Get("Acheive") + " ( " + DataManager.Instance._achevieCount.Value + " / " + acheiveManager._acheivetList.Count + " )" 
                + "     [FF9900]" + Localization.instance.Get("DistanceBonuse") + " + " + (DataManager.Instance._achevieCount.Value * 0.3f + DataManager.Instance._reAchvieCount.Value * 0.05f ) + " %";
        }
    }


    /// <summary>
    /// Callback passed to ShowRewardAd. A watched ad (SUBMIT) pays 2000 rubies.
    /// </summary>
    void ReWard(UIPopupState state)
    {
        // Any other popup state pays nothing here.
        if (state == UIPopupState.SUBMIT) DataManager.Instance.haveRuby.Value += 2000;
    }

    /// <summary>
    /// Handles the popup result for entry 0 and resets _clashPelicanCount. OK pays 1000 rubies and
    /// redraws. DOUBLE runs only when a rewarded video is loaded, and the ruby payout then comes
    /// from ReWard. In both paths the state goes to 2 on the first claim, a later claim counts as a
    /// re-achievement, and the counter starts over. Any other state does nothing except the click
    /// sound.
    /// </summary>
    void OnClickPop0(UIPopupState state)
    {
        // The click sound plays for every popup result, including ones that change nothing.
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);

        if (state == UIPopupState.OK)
        {
            DataManager.Instance.haveRuby.Value += 1000;
            // Both the OK and DOUBLE paths clear the manager's OnAcheive flag before they change
            // the state.
            acheiveManager.OnAcheive = false;

            // A state below 2 means the entry has not been claimed yet, so it is raised to 2. That
            // keeps the entry inside the 1–2 window Initalize uses to enable the button.
            if (acheiveManager.GetAcheiveState(acheive[0].name) < 2)
            {
                acheiveManager.SetAcheiveState(acheive[0].name, 2);
            }
            else if (acheiveManager.GetAcheiveState(acheive[0].name) >= 2)
            {
                // At state 2 or higher the entry was claimed before. This claim adds to
                // _reAchvieCount instead, which adds 0.05 per count to the bonus shown in the
                // summary label.
                DataManager.Instance._reAchvieCount.Value += 1;
            }


            // This is a chained assignment: the DataManager counter's Value is set to 0, and that
            // 0 is then stored in curAmount. Progress starts again from zero, so curAmount is
            // below amount and the next Initalize greys the button.
            acheive[0].curAmount = DataManager.Instance._clashPelicanCount.Value = 0;

            // Redraws all rows and the summary so the reset counter and new state show at once.
            Initalize();
        }

        else if (state == UIPopupState.DOUBLE)
        {
            // When no video is loaded, nothing is claimed or paid, and only the Initalize call
            // after this block runs.
            if (AdsManager.instance.IsLoadedRewardVideo() == true)
            {
                // The ad is started and the claim is recorded right away in this call, without
                // waiting for the ad to finish. ReWard receives the ad result and pays 2000
                // rubies when the ad was watched.
                AdsManager.instance.ShowRewardAd(ReWard, true);
                acheiveManager.OnAcheive = false;

                if (acheiveManager.GetAcheiveState(acheive[0].name) < 2)
                {
                    acheiveManager.SetAcheiveState(acheive[0].name, 2);
                }
                else if (acheiveManager.GetAcheiveState(acheive[0].name) >= 2)
                {
                    DataManager.Instance._reAchvieCount.Value += 1;
                }

                acheive[0].curAmount = DataManager.Instance._clashPelicanCount.Value = 0;
            }
            // Runs whether or not the ad was shown, so the list is redrawn either way.
            Initalize();
        }
    }
    /// <summary>
    /// Does the same as OnClickPop0 for entry 1, but resets _clashTurtleCount on claim. OK pays
    /// 1000 rubies; DOUBLE depends on a loaded video and pays through ReWard.
    /// </summary>
    void OnClickPop1(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        if (state == UIPopupState.OK)
        {
            DataManager.Instance.haveRuby.Value += 1000;
            acheiveManager.OnAcheive = false;

            if (acheiveManager.GetAcheiveState(acheive[1].name) < 2)
            {
                acheiveManager.SetAcheiveState(acheive[1].name, 2);
            }
            else if (acheiveManager.GetAcheiveState(acheive[1].name) >= 2)
            {
                DataManager.Instance._reAchvieCount.Value += 1;
            }

            // Zeroes both the saved counter and the row's curAmount, so Initalize greys this row's
            // button.
            acheive[1].curAmount = DataManager.Instance._clashTurtleCount.Value = 0;

            Initalize();
        }

        else if (state == UIPopupState.DOUBLE)
        {
            if (AdsManager.instance.IsLoadedRewardVideo() == true)
            {
                AdsManager.instance.ShowRewardAd(ReWard, true);
                acheiveManager.OnAcheive = false;

                if (acheiveManager.GetAcheiveState(acheive[1].name) < 2)
                {
                    acheiveManager.SetAcheiveState(acheive[1].name, 2);
                }
                else if (acheiveManager.GetAcheiveState(acheive[1].name) >= 2)
                {
                    DataManager.Instance._reAchvieCount.Value += 1;
                }

                acheive[1].curAmount = DataManager.Instance._clashTurtleCount.Value = 0;
            }
            // Redraws even when no video was available.
            Initalize();
        }
    }
    /// <summary>
    /// Claim handler for entry 2. A claim resets _clashRayCount, and the state moves to 2 or bumps
    /// the re-achievement count, as in entry 0.
    /// </summary>
    void OnClickPop2(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        if (state == UIPopupState.OK)
        {
            DataManager.Instance.haveRuby.Value += 1000;
            acheiveManager.OnAcheive = false;

            if (acheiveManager.GetAcheiveState(acheive[2].name) < 2)
            {
                acheiveManager.SetAcheiveState(acheive[2].name, 2);
            }
            else if (acheiveManager.GetAcheiveState(acheive[2].name) >= 2)
            {
                DataManager.Instance._reAchvieCount.Value += 1;
            }

            // The assignment chain writes 0 to the counter first and then copies that 0 into
            // curAmount.
            acheive[2].curAmount = DataManager.Instance._clashRayCount.Value = 0;

            Initalize();
        }

        else if (state == UIPopupState.DOUBLE)
        {
            if (AdsManager.instance.IsLoadedRewardVideo() == true)
            {
                AdsManager.instance.ShowRewardAd(ReWard, true);
                acheiveManager.OnAcheive = false;

                if (acheiveManager.GetAcheiveState(acheive[2].name) < 2)
                {
                    acheiveManager.SetAcheiveState(acheive[2].name, 2);
                }
                else if (acheiveManager.GetAcheiveState(acheive[2].name) >= 2)
                {
                    DataManager.Instance._reAchvieCount.Value += 1;
                }

                acheive[2].curAmount = DataManager.Instance._clashRayCount.Value = 0;
            }
            Initalize();
        }
    }
    /// <summary>
    /// Claim handler for entry 3. A claim resets _clashMammothCount. OK gives 1000 rubies; DOUBLE
    /// gives the ReWard payout only when a video was loaded.
    /// </summary>
    void OnClickPop3(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        if (state == UIPopupState.OK)
        {
            DataManager.Instance.haveRuby.Value += 1000;
            acheiveManager.OnAcheive = false;

            if (acheiveManager.GetAcheiveState(acheive[3].name) < 2)
            {
                acheiveManager.SetAcheiveState(acheive[3].name, 2);
            }
            else if (acheiveManager.GetAcheiveState(acheive[3].name) >= 2)
            {
                DataManager.Instance._reAchvieCount.Value += 1;
            }

            // Resetting the counter makes the achievement repeatable, and later claims add to the
            // re-achievement count.
            acheive[3].curAmount = DataManager.Instance._clashMammothCount.Value = 0;

            Initalize();
        }

        else if (state == UIPopupState.DOUBLE)
        {
            if (AdsManager.instance.IsLoadedRewardVideo() == true)
            {
                AdsManager.instance.ShowRewardAd(ReWard, true);
                acheiveManager.OnAcheive = false;

                if (acheiveManager.GetAcheiveState(acheive[3].name) < 2)
                {
                    acheiveManager.SetAcheiveState(acheive[3].name, 2);
                }
                else if (acheiveManager.GetAcheiveState(acheive[3].name) >= 2)
                {
                    DataManager.Instance._reAchvieCount.Value += 1;
                }

                acheive[3].curAmount = DataManager.Instance._clashMammothCount.Value = 0;
            }
            Initalize();
        }
    }
    /// <summary>
    /// Claim handler for entry 4. A claim resets _punchingMoonCount, and the row redraws after
    /// either popup result.
    /// </summary>
    void OnClickPop4(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        if (state == UIPopupState.OK)
        {
            DataManager.Instance.haveRuby.Value += 1000;
            acheiveManager.OnAcheive = false;

            if (acheiveManager.GetAcheiveState(acheive[4].name) < 2)
            {
                acheiveManager.SetAcheiveState(acheive[4].name, 2);
            }
            else if (acheiveManager.GetAcheiveState(acheive[4].name) >= 2)
            {
                DataManager.Instance._reAchvieCount.Value += 1;
            }

            // Zeroing the counter and curAmount together keeps the saved value and the row display
            // in step.
            acheive[4].curAmount = DataManager.Instance._punchingMoonCount.Value = 0;

            Initalize();
        }

        else if (state == UIPopupState.DOUBLE)
        {
            if (AdsManager.instance.IsLoadedRewardVideo() == true)
            {
                AdsManager.instance.ShowRewardAd(ReWard, true);
                acheiveManager.OnAcheive = false;

                if (acheiveManager.GetAcheiveState(acheive[4].name) < 2)
                {
                    acheiveManager.SetAcheiveState(acheive[4].name, 2);
                }
                else if (acheiveManager.GetAcheiveState(acheive[4].name) >= 2)
                {
                    DataManager.Instance._reAchvieCount.Value += 1;
                }

                acheive[4].curAmount = DataManager.Instance._punchingMoonCount.Value = 0;
            }
            Initalize();
        }
    }
    /// <summary>
    /// Claim handler for entry 5. A claim resets _punchingJupiterCount, with the same state rule as
    /// the handlers above: below 2 becomes 2, otherwise the re-achievement count goes up by 1.
    /// </summary>
    void OnClickPop5(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        if (state == UIPopupState.OK)
        {
            DataManager.Instance.haveRuby.Value += 1000;
            acheiveManager.OnAcheive = false;

            if (acheiveManager.GetAcheiveState(acheive[5].name) < 2)
            {
                acheiveManager.SetAcheiveState(acheive[5].name, 2);
            }
            else if (acheiveManager.GetAcheiveState(acheive[5].name) >= 2)
            {
                DataManager.Instance._reAchvieCount.Value += 1;
            }

            // After this reset, curAmount is 0, below amount, so the next redraw turns off this
            // row's collider.
            acheive[5].curAmount = DataManager.Instance._punchingJupiterCount.Value = 0;

            Initalize();
        }

        else if (state == UIPopupState.DOUBLE)
        {
            if (AdsManager.instance.IsLoadedRewardVideo() == true)
            {
                AdsManager.instance.ShowRewardAd(ReWard, true);
                acheiveManager.OnAcheive = false;

                if (acheiveManager.GetAcheiveState(acheive[5].name) < 2)
                {
                    acheiveManager.SetAcheiveState(acheive[5].name, 2);
                }
                else if (acheiveManager.GetAcheiveState(acheive[5].name) >= 2)
                {
                    DataManager.Instance._reAchvieCount.Value += 1;
                }

                acheive[5].curAmount = DataManager.Instance._punchingJupiterCount.Value = 0;
            }
            Initalize();
        }
    }

    /// <summary>
    /// Claim handler for entry 6. A claim resets _punchingRayCount. The DOUBLE path does nothing
    /// when no rewarded video is loaded, apart from the redraw.
    /// </summary>
    void OnClickPop6(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        if (state == UIPopupState.OK)
        {
            DataManager.Instance.haveRuby.Value += 1000;
            acheiveManager.OnAcheive = false;

            if (acheiveManager.GetAcheiveState(acheive[6].name) < 2)
            {
                acheiveManager.SetAcheiveState(acheive[6].name, 2);
            }
            else if (acheiveManager.GetAcheiveState(acheive[6].name) >= 2)
            {
                DataManager.Instance._reAchvieCount.Value += 1;
            }

            // Clears progress for entry 6 in both DataManager and the row data.
            acheive[6].curAmount = DataManager.Instance._punchingRayCount.Value = 0;

            Initalize();
        }

        else if (state == UIPopupState.DOUBLE)
        {
            if (AdsManager.instance.IsLoadedRewardVideo() == true)
            {
                AdsManager.instance.ShowRewardAd(ReWard, true);
                acheiveManager.OnAcheive = false;

                if (acheiveManager.GetAcheiveState(acheive[6].name) < 2)
                {
                    acheiveManager.SetAcheiveState(acheive[6].name, 2);
                }
                else if (acheiveManager.GetAcheiveState(acheive[6].name) >= 2)
                {
                    DataManager.Instance._reAchvieCount.Value += 1;
                }

                acheive[6].curAmount = DataManager.Instance._punchingRayCount.Value = 0;
            }
            Initalize();
        }
    }
    /// <summary>
    /// Claim handler for entry 7. A claim resets _usingStrongMammothCount and redraws the list.
    /// </summary>
    void OnClickPop7(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        if (state == UIPopupState.OK)
        {
            DataManager.Instance.haveRuby.Value += 1000;
            acheiveManager.OnAcheive = false;

            if (acheiveManager.GetAcheiveState(acheive[7].name) < 2)
            {
                acheiveManager.SetAcheiveState(acheive[7].name, 2);
            }
            else if (acheiveManager.GetAcheiveState(acheive[7].name) >= 2)
            {
                DataManager.Instance._reAchvieCount.Value += 1;
            }

            // Progress for entry 7 starts again from 0.
            acheive[7].curAmount = DataManager.Instance._usingStrongMammothCount.Value = 0;

            Initalize();
        }

        else if (state == UIPopupState.DOUBLE)
        {
            if (AdsManager.instance.IsLoadedRewardVideo() == true)
            {
                AdsManager.instance.ShowRewardAd(ReWard, true);
                acheiveManager.OnAcheive = false;

                if (acheiveManager.GetAcheiveState(acheive[7].name) < 2)
                {
                    acheiveManager.SetAcheiveState(acheive[7].name, 2);
                }
                else if (acheiveManager.GetAcheiveState(acheive[7].name) >= 2)
                {
                    DataManager.Instance._reAchvieCount.Value += 1;
                }

                acheive[7].curAmount = DataManager.Instance._usingStrongMammothCount.Value = 0;
            }
            Initalize();
        }
    }
    /// <summary>
    /// Claim handler for entry 8. A claim resets _usingTimeMachineCount, with the same OK and
    /// DOUBLE flow as entry 0.
    /// </summary>
    void OnClickPop8(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        if (state == UIPopupState.OK)
        {
            DataManager.Instance.haveRuby.Value += 1000;
            acheiveManager.OnAcheive = false;

            if (acheiveManager.GetAcheiveState(acheive[8].name) < 2)
            {
                acheiveManager.SetAcheiveState(acheive[8].name, 2);
            }
            else if (acheiveManager.GetAcheiveState(acheive[8].name) >= 2)
            {
                DataManager.Instance._reAchvieCount.Value += 1;
            }

            // Entry 8's counter and curAmount both go to 0.
            acheive[8].curAmount = DataManager.Instance._usingTimeMachineCount.Value = 0;

            Initalize();
        }

        else if (state == UIPopupState.DOUBLE)
        {
            if (AdsManager.instance.IsLoadedRewardVideo() == true)
            {
                AdsManager.instance.ShowRewardAd(ReWard, true);
                acheiveManager.OnAcheive = false;

                if (acheiveManager.GetAcheiveState(acheive[8].name) < 2)
                {
                    acheiveManager.SetAcheiveState(acheive[8].name, 2);
                }
                else if (acheiveManager.GetAcheiveState(acheive[8].name) >= 2)
                {
                    DataManager.Instance._reAchvieCount.Value += 1;
                }

                acheive[8].curAmount = DataManager.Instance._usingTimeMachineCount.Value = 0;
            }
            Initalize();
        }
    }
    /// <summary>
    /// Claim handler for entry 9. A claim resets _usingAngryStateCount. Each repeat claim adds one
    /// re-achievement.
    /// </summary>
    void OnClickPop9(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        if (state == UIPopupState.OK)
        {
            DataManager.Instance.haveRuby.Value += 1000;
            acheiveManager.OnAcheive = false;

            if (acheiveManager.GetAcheiveState(acheive[9].name) < 2)
            {
                acheiveManager.SetAcheiveState(acheive[9].name, 2);
            }
            else if (acheiveManager.GetAcheiveState(acheive[9].name) >= 2)
            {
                DataManager.Instance._reAchvieCount.Value += 1;
            }

            // Zeroes entry 9's progress before the redraw.
            acheive[9].curAmount = DataManager.Instance._usingAngryStateCount.Value = 0;

            Initalize();
        }

        else if (state == UIPopupState.DOUBLE)
        {
            if (AdsManager.instance.IsLoadedRewardVideo() == true)
            {
                AdsManager.instance.ShowRewardAd(ReWard, true);
                acheiveManager.OnAcheive = false;

                if (acheiveManager.GetAcheiveState(acheive[9].name) < 2)
                {
                    acheiveManager.SetAcheiveState(acheive[9].name, 2);
                }
                else if (acheiveManager.GetAcheiveState(acheive[9].name) >= 2)
                {
                    DataManager.Instance._reAchvieCount.Value += 1;
                }

                acheive[9].curAmount = DataManager.Instance._usingAngryStateCount.Value = 0;
            }
            Initalize();
        }
    }
    /// <summary>
    /// Claim handler for entry 10. A claim resets _punchingMeteoGiantBABACount and redraws.
    /// </summary>
    void OnClickPop10(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        if (state == UIPopupState.OK)
        {
            DataManager.Instance.haveRuby.Value += 1000;
            acheiveManager.OnAcheive = false;

            if (acheiveManager.GetAcheiveState(acheive[10].name) < 2)
            {
                acheiveManager.SetAcheiveState(acheive[10].name, 2);
            }
            else if (acheiveManager.GetAcheiveState(acheive[10].name) >= 2)
            {
                DataManager.Instance._reAchvieCount.Value += 1;
            }

            // Entry 10 starts counting from 0 again.
            acheive[10].curAmount = DataManager.Instance._punchingMeteoGiantBABACount.Value = 0;

            Initalize();
        }

        else if (state == UIPopupState.DOUBLE)
        {
            if (AdsManager.instance.IsLoadedRewardVideo() == true)
            {
                AdsManager.instance.ShowRewardAd(ReWard, true);
                acheiveManager.OnAcheive = false;

                if (acheiveManager.GetAcheiveState(acheive[10].name) < 2)
                {
                    acheiveManager.SetAcheiveState(acheive[10].name, 2);
                }
                else if (acheiveManager.GetAcheiveState(acheive[10].name) >= 2)
                {
                    DataManager.Instance._reAchvieCount.Value += 1;
                }

                acheive[10].curAmount = DataManager.Instance._punchingMeteoGiantBABACount.Value = 0;
            }
            Initalize();
        }
    }
    /// <summary>
    /// Claim handler for entry 11. A claim resets _punchingUFOZombieBABACount, with the same state
    /// and payout rules as entry 0.
    /// </summary>
    void OnClickPop11(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        if (state == UIPopupState.OK)
        {
            DataManager.Instance.haveRuby.Value += 1000;
            acheiveManager.OnAcheive = false;

            if (acheiveManager.GetAcheiveState(acheive[11].name) < 2)
            {
                acheiveManager.SetAcheiveState(acheive[11].name, 2);
            }
            else if (acheiveManager.GetAcheiveState(acheive[11].name) >= 2)
            {
                DataManager.Instance._reAchvieCount.Value += 1;
            }

            // Zeroes entry 11's counter and row progress together.
            acheive[11].curAmount = DataManager.Instance._punchingUFOZombieBABACount.Value = 0;

            Initalize();
        }

        else if (state == UIPopupState.DOUBLE)
        {
            if (AdsManager.instance.IsLoadedRewardVideo() == true)
            {
                AdsManager.instance.ShowRewardAd(ReWard, true);
                acheiveManager.OnAcheive = false;

                if (acheiveManager.GetAcheiveState(acheive[11].name) < 2)
                {
                    acheiveManager.SetAcheiveState(acheive[11].name, 2);
                }
                else if (acheiveManager.GetAcheiveState(acheive[11].name) >= 2)
                {
                    DataManager.Instance._reAchvieCount.Value += 1;
                }

                acheive[11].curAmount = DataManager.Instance._punchingUFOZombieBABACount.Value = 0;
            }
            Initalize();
        }
    }
    /// <summary>
    /// Claim handler for entry 12. A claim resets _punchingBugGolemBABACount.
    /// </summary>
    void OnClickPop12(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        if (state == UIPopupState.OK)
        {
            DataManager.Instance.haveRuby.Value += 1000;
            acheiveManager.OnAcheive = false;

            if (acheiveManager.GetAcheiveState(acheive[12].name) < 2)
            {
                acheiveManager.SetAcheiveState(acheive[12].name, 2);
            }
            else if (acheiveManager.GetAcheiveState(acheive[12].name) >= 2)
            {
                DataManager.Instance._reAchvieCount.Value += 1;
            }

            // After this reset, the count label reads 0 over the target.
            acheive[12].curAmount = DataManager.Instance._punchingBugGolemBABACount.Value = 0;

            Initalize();
        }

        else if (state == UIPopupState.DOUBLE)
        {
            if (AdsManager.instance.IsLoadedRewardVideo() == true)
            {
                AdsManager.instance.ShowRewardAd(ReWard, true);
                acheiveManager.OnAcheive = false;

                if (acheiveManager.GetAcheiveState(acheive[12].name) < 2)
                {
                    acheiveManager.SetAcheiveState(acheive[12].name, 2);
                }
                else if (acheiveManager.GetAcheiveState(acheive[12].name) >= 2)
                {
                    DataManager.Instance._reAchvieCount.Value += 1;
                }

                acheive[12].curAmount = DataManager.Instance._punchingBugGolemBABACount.Value = 0;
            }
            Initalize();
        }
    }
    /// <summary>
    /// Claim handler for entry 13. A claim resets _punchingWasteSantaBABACount and redraws the
    /// list.
    /// </summary>
    void OnClickPop13(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        if (state == UIPopupState.OK)
        {
            DataManager.Instance.haveRuby.Value += 1000;
            acheiveManager.OnAcheive = false;

            if (acheiveManager.GetAcheiveState(acheive[13].name) < 2)
            {
                acheiveManager.SetAcheiveState(acheive[13].name, 2);
            }
            else if (acheiveManager.GetAcheiveState(acheive[13].name) >= 2)
            {
                DataManager.Instance._reAchvieCount.Value += 1;
            }

            // Entry 13's progress goes back to 0.
            acheive[13].curAmount = DataManager.Instance._punchingWasteSantaBABACount.Value = 0;

            Initalize();
        }

        else if (state == UIPopupState.DOUBLE)
        {
            if (AdsManager.instance.IsLoadedRewardVideo() == true)
            {
                AdsManager.instance.ShowRewardAd(ReWard, true);
                acheiveManager.OnAcheive = false;

                if (acheiveManager.GetAcheiveState(acheive[13].name) < 2)
                {
                    acheiveManager.SetAcheiveState(acheive[13].name, 2);
                }
                else if (acheiveManager.GetAcheiveState(acheive[13].name) >= 2)
                {
                    DataManager.Instance._reAchvieCount.Value += 1;
                }

                acheive[13].curAmount = DataManager.Instance._punchingWasteSantaBABACount.Value = 0;
            }
            Initalize();
        }
    }

    /// <summary>
    /// Claim handler for entry 14. A claim resets _punchingMissileGangBABACount, with the same flow
    /// as entry 0.
    /// </summary>
    void OnClickPop14(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        if (state == UIPopupState.OK)
        {
            DataManager.Instance.haveRuby.Value += 1000;
            acheiveManager.OnAcheive = false;

            if (acheiveManager.GetAcheiveState(acheive[14].name) < 2)
            {
                acheiveManager.SetAcheiveState(acheive[14].name, 2);
            }
            else if (acheiveManager.GetAcheiveState(acheive[14].name) >= 2)
            {
                DataManager.Instance._reAchvieCount.Value += 1;
            }

            // Zeroes entry 14's counter and curAmount.
            acheive[14].curAmount = DataManager.Instance._punchingMissileGangBABACount.Value = 0;

            Initalize();
        }

        else if (state == UIPopupState.DOUBLE)
        {
            if (AdsManager.instance.IsLoadedRewardVideo() == true)
            {
                AdsManager.instance.ShowRewardAd(ReWard, true);
                acheiveManager.OnAcheive = false;

                if (acheiveManager.GetAcheiveState(acheive[14].name) < 2)
                {
                    acheiveManager.SetAcheiveState(acheive[14].name, 2);
                }
                else if (acheiveManager.GetAcheiveState(acheive[14].name) >= 2)
                {
                    DataManager.Instance._reAchvieCount.Value += 1;
                }

                acheive[14].curAmount = DataManager.Instance._punchingMissileGangBABACount.Value = 0;
            }
            Initalize();
        }
    }
    /// <summary>
    /// Claim handler for entry 15, the last entry that resets a counter. A claim resets
    /// _punchingMetaoRobotBABACount.
    /// </summary>
    void OnClickPop15(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        if (state == UIPopupState.OK)
        {
            DataManager.Instance.haveRuby.Value += 1000;
            acheiveManager.OnAcheive = false;

            if (acheiveManager.GetAcheiveState(acheive[15].name) < 2)
            {
                acheiveManager.SetAcheiveState(acheive[15].name, 2);
            }
            else if (acheiveManager.GetAcheiveState(acheive[15].name) >= 2)
            {
                DataManager.Instance._reAchvieCount.Value += 1;
            }

            // Entry 15's progress starts over, so it can be claimed again.
            acheive[15].curAmount = DataManager.Instance._punchingMetaoRobotBABACount.Value = 0;

            Initalize();
        }

        else if (state == UIPopupState.DOUBLE)
        {
            if (AdsManager.instance.IsLoadedRewardVideo() == true)
            {
                AdsManager.instance.ShowRewardAd(ReWard, true);
                acheiveManager.OnAcheive = false;

                if (acheiveManager.GetAcheiveState(acheive[15].name) < 2)
                {
                    acheiveManager.SetAcheiveState(acheive[15].name, 2);
                }
                else if (acheiveManager.GetAcheiveState(acheive[15].name) >= 2)
                {
                    DataManager.Instance._reAchvieCount.Value += 1;
                }

                acheive[15].curAmount = DataManager.Instance._punchingMetaoRobotBABACount.Value = 0;
            }
            Initalize();
        }
    }
    /// <summary>
    /// Claim handler for entry 16, which works like entries 17–19. A claim raises the state to 3,
    /// resets no counter and does not call Initalize. Instead it greys this row's button in place.
    /// State 3 fails Initalize's 1–2 test, so later refreshes do not enable or wire the button
    /// again.
    /// </summary>
    void OnClickPop16(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        if (state == UIPopupState.OK)
        {
            DataManager.Instance.haveRuby.Value += 1000;
            acheiveManager.OnAcheive = false;

            // Only moves the state upward. An entry already at 3 or higher keeps its value.
            if (acheiveManager.GetAcheiveState(acheive[16].name) < 3)
            {
                acheiveManager.SetAcheiveState(acheive[16].name, 3);
            }

            // The row is updated directly because Initalize is not called here. Turning off the
            // collider stops further taps on this row.
            _acheivesUI[16].Find("Acheive Result").GetComponent<Collider>().enabled = false;
            _acheivesUI[16].Find("Acheive Result").GetComponent<UIButton>().UpdateColor(false, true);
        }

        else if (state == UIPopupState.DOUBLE)
        {
            // When no video is loaded, nothing changes and the row stays clickable.
            if (AdsManager.instance.IsLoadedRewardVideo() == true)
            {
                AdsManager.instance.ShowRewardAd(ReWard, true);
                acheiveManager.OnAcheive = false;

                if (acheiveManager.GetAcheiveState(acheive[16].name) < 3)
                {
                    acheiveManager.SetAcheiveState(acheive[16].name, 3);
                }
                
                // Greys the row only after the ad path has started, to match the OK path.
                _acheivesUI[16].Find("Acheive Result").GetComponent<Collider>().enabled = false;
                _acheivesUI[16].Find("Acheive Result").GetComponent<UIButton>().UpdateColor(false, true);
            }
        }
    }
    /// <summary>
    /// Claim handler for entry 17. OK pays 1000 rubies and DOUBLE pays through ReWard; either way
    /// the state rises to 3 and the row's button is turned off in place.
    /// </summary>
    void OnClickPop17(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        if (state == UIPopupState.OK)
        {
            DataManager.Instance.haveRuby.Value += 1000;
            acheiveManager.OnAcheive = false;

            // Raises the state to 3 only when it is lower.
            if (acheiveManager.GetAcheiveState(acheive[17].name) < 3)
            {
                acheiveManager.SetAcheiveState(acheive[17].name, 3);
            }
            
            // Turns off clicks for row 17 without redrawing the other rows.
            _acheivesUI[17].Find("Acheive Result").GetComponent<Collider>().enabled = false;
            _acheivesUI[17].Find("Acheive Result").GetComponent<UIButton>().UpdateColor(false, true);
        }

        else if (state == UIPopupState.DOUBLE)
        {
            if (AdsManager.instance.IsLoadedRewardVideo() == true)
            {
                AdsManager.instance.ShowRewardAd(ReWard, true);
                acheiveManager.OnAcheive = false;

                if (acheiveManager.GetAcheiveState(acheive[17].name) < 3)
                {
                    acheiveManager.SetAcheiveState(acheive[17].name, 3);
                }
                
                _acheivesUI[17].Find("Acheive Result").GetComponent<Collider>().enabled = false;
                _acheivesUI[17].Find("Acheive Result").GetComponent<UIButton>().UpdateColor(false,true);
            }
        }
    }
    /// <summary>
    /// Claim handler for entry 18, with the same one-time claim flow as entry 16.
    /// </summary>
    void OnClickPop18(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        if (state == UIPopupState.OK)
        {
            DataManager.Instance.haveRuby.Value += 1000;
            acheiveManager.OnAcheive = false;

            // State 3 marks entry 18 as claimed, and its button is not enabled again.
            if (acheiveManager.GetAcheiveState(acheive[18].name) < 3)
            {
                acheiveManager.SetAcheiveState(acheive[18].name, 3);
            }

            // Row 18 is greyed here because this handler does no full redraw.
            _acheivesUI[18].Find("Acheive Result").GetComponent<Collider>().enabled = false;
            _acheivesUI[18].Find("Acheive Result").GetComponent<UIButton>().UpdateColor(false, true);
        }

        else if (state == UIPopupState.DOUBLE)
        {
            if (AdsManager.instance.IsLoadedRewardVideo() == true)
            {
                AdsManager.instance.ShowRewardAd(ReWard, true);
                acheiveManager.OnAcheive = false;

                if (acheiveManager.GetAcheiveState(acheive[18].name) < 3)
                {
                    acheiveManager.SetAcheiveState(acheive[18].name, 3);
                }

                _acheivesUI[18].Find("Acheive Result").GetComponent<Collider>().enabled = false;
                _acheivesUI[18].Find("Acheive Result").GetComponent<UIButton>().UpdateColor(false, true);
            }
        }
    }
    /// <summary>
    /// Claim handler for entry 19, the last row that has a click method, with the same one-time
    /// claim flow as entry 16.
    /// </summary>
    void OnClickPop19(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        if (state == UIPopupState.OK)
        {
            DataManager.Instance.haveRuby.Value += 1000;
            acheiveManager.OnAcheive = false;

            // Raises entry 19 to state 3.
            if (acheiveManager.GetAcheiveState(acheive[19].name) < 3)
            {
                acheiveManager.SetAcheiveState(acheive[19].name, 3);
            }

            // Turns off and greys row 19's button in place.
            _acheivesUI[19].Find("Acheive Result").GetComponent<Collider>().enabled = false;
            _acheivesUI[19].Find("Acheive Result").GetComponent<UIButton>().UpdateColor(false, true);
        }

        else if (state == UIPopupState.DOUBLE)
        {
            if (AdsManager.instance.IsLoadedRewardVideo() == true)
            {
                AdsManager.instance.ShowRewardAd(ReWard, true);
                acheiveManager.OnAcheive = false;

                if (acheiveManager.GetAcheiveState(acheive[19].name) < 3)
                {
                    acheiveManager.SetAcheiveState(acheive[19].name, 3);
                }

                _acheivesUI[19].Find("Acheive Result").GetComponent<Collider>().enabled = false;
                _acheivesUI[19].Find("Acheive Result").GetComponent<UIButton>().UpdateColor(false, true);
            }
        }
    }


    /// <summary>
    /// Runs when row 0's button is clicked, through the delegate named in Awake. It plays the click
    /// sound, creates a fresh "UI Popup Ads" popup under the scene object named "Popup Pos", stores
    /// it in UIController.Instance.m_popup, sets its submit label key to "Ok" and routes its result
    /// to OnClickPop0.
    /// </summary>
    void _Acheive0()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        // GameObject.Find looks the parent up by name on every click. NGUITools.AddChild creates
        // the loaded prefab as its child, and the new popup replaces whatever m_popup held before.
        UIController.Instance.m_popup = NGUITools.AddChild(GameObject.Find("Popup Pos"), Resources.Load("NGUI UI/Prefeb/UI Popup Ads") as GameObject);
        UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Ok";
        // The popup calls this delegate with the button the player picked, such as OK or DOUBLE.
        UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(this.OnClickPop0);
    }
    /// <summary>
    /// Opens the same popup for row 1 and routes its result to OnClickPop1.
    /// </summary>
    void _Acheive1()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        UIController.Instance.m_popup = NGUITools.AddChild(GameObject.Find("Popup Pos"), Resources.Load("NGUI UI/Prefeb/UI Popup Ads") as GameObject);
        UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Ok";
        UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(this.OnClickPop1);
    }
    /// <summary>
    /// Opens the popup for row 2, with OnClickPop2 as the callback.
    /// </summary>
    void _Acheive2()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        UIController.Instance.m_popup = NGUITools.AddChild(GameObject.Find("Popup Pos"), Resources.Load("NGUI UI/Prefeb/UI Popup Ads") as GameObject);
        UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Ok";
        UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(this.OnClickPop2);
    }
    /// <summary>
    /// Opens the popup for row 3 and sends its result to OnClickPop3.
    /// </summary>
    void _Acheive3()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        UIController.Instance.m_popup = NGUITools.AddChild(GameObject.Find("Popup Pos"), Resources.Load("NGUI UI/Prefeb/UI Popup Ads") as GameObject);
        UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Ok";
        UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(this.OnClickPop3);
    }
    /// <summary>
    /// Opens the popup for row 4, with OnClickPop4 as the callback.
    /// </summary>
    void _Acheive4()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        UIController.Instance.m_popup = NGUITools.AddChild(GameObject.Find("Popup Pos"), Resources.Load("NGUI UI/Prefeb/UI Popup Ads") as GameObject);
        UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Ok";
        UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(this.OnClickPop4);
    }
    /// <summary>
    /// Opens the popup for row 5 and sends its result to OnClickPop5.
    /// </summary>
    void _Acheive5()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        UIController.Instance.m_popup = NGUITools.AddChild(GameObject.Find("Popup Pos"), Resources.Load("NGUI UI/Prefeb/UI Popup Ads") as GameObject);
        UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Ok";
        UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(this.OnClickPop5);
    }
    /// <summary>
    /// Opens the popup for row 6, with OnClickPop6 as the callback.
    /// </summary>
    void _Acheive6()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        UIController.Instance.m_popup = NGUITools.AddChild(GameObject.Find("Popup Pos"), Resources.Load("NGUI UI/Prefeb/UI Popup Ads") as GameObject);
        UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Ok";
        UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(this.OnClickPop6);
    }
    /// <summary>
    /// Opens the popup for row 7 and sends its result to OnClickPop7.
    /// </summary>
    void _Acheive7()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        UIController.Instance.m_popup = NGUITools.AddChild(GameObject.Find("Popup Pos"), Resources.Load("NGUI UI/Prefeb/UI Popup Ads") as GameObject);
        UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Ok";
        UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(this.OnClickPop7);
    }
    /// <summary>
    /// Opens the popup for row 8, with OnClickPop8 as the callback.
    /// </summary>
    void _Acheive8()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        UIController.Instance.m_popup = NGUITools.AddChild(GameObject.Find("Popup Pos"), Resources.Load("NGUI UI/Prefeb/UI Popup Ads") as GameObject);
        UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Ok";
        UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(this.OnClickPop8);
    }
    /// <summary>
    /// Opens the popup for row 9 and sends its result to OnClickPop9.
    /// </summary>
    void _Acheive9()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        UIController.Instance.m_popup = NGUITools.AddChild(GameObject.Find("Popup Pos"), Resources.Load("NGUI UI/Prefeb/UI Popup Ads") as GameObject);
        UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Ok";
        UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(this.OnClickPop9);
    }
    /// <summary>
    /// Opens the popup for row 10, with OnClickPop10 as the callback.
    /// </summary>
    void _Acheive10()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        UIController.Instance.m_popup = NGUITools.AddChild(GameObject.Find("Popup Pos"), Resources.Load("NGUI UI/Prefeb/UI Popup Ads") as GameObject);
        UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Ok";
        UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(this.OnClickPop10);
    }
    /// <summary>
    /// Opens the popup for row 11 and sends its result to OnClickPop11.
    /// </summary>
    void _Acheive11()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        UIController.Instance.m_popup = NGUITools.AddChild(GameObject.Find("Popup Pos"), Resources.Load("NGUI UI/Prefeb/UI Popup Ads") as GameObject);
        UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Ok";
        UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(this.OnClickPop11);
    }
    /// <summary>
    /// Opens the popup for row 12, with OnClickPop12 as the callback.
    /// </summary>
    void _Acheive12()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        UIController.Instance.m_popup = NGUITools.AddChild(GameObject.Find("Popup Pos"), Resources.Load("NGUI UI/Prefeb/UI Popup Ads") as GameObject);
        UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Ok";
        UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(this.OnClickPop12);
    }
    /// <summary>
    /// Opens the popup for row 13 and sends its result to OnClickPop13.
    /// </summary>
    void _Acheive13()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        UIController.Instance.m_popup = NGUITools.AddChild(GameObject.Find("Popup Pos"), Resources.Load("NGUI UI/Prefeb/UI Popup Ads") as GameObject);
        UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Ok";
        UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(this.OnClickPop13);
    }
    /// <summary>
    /// Opens the popup for row 14, with OnClickPop14 as the callback.
    /// </summary>
    void _Acheive14()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        UIController.Instance.m_popup = NGUITools.AddChild(GameObject.Find("Popup Pos"), Resources.Load("NGUI UI/Prefeb/UI Popup Ads") as GameObject);
        UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Ok";
        UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(this.OnClickPop14);
    }
    /// <summary>
    /// Opens the popup for row 15 and sends its result to OnClickPop15.
    /// </summary>
    void _Acheive15()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        UIController.Instance.m_popup = NGUITools.AddChild(GameObject.Find("Popup Pos"), Resources.Load("NGUI UI/Prefeb/UI Popup Ads") as GameObject);
        UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Ok";
        UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(this.OnClickPop15);
    }
    /// <summary>
    /// Opens the popup for row 16. Its callback, OnClickPop16, uses the one-time state 3 claim.
    /// </summary>
    void _Acheive16()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        UIController.Instance.m_popup = NGUITools.AddChild(GameObject.Find("Popup Pos"), Resources.Load("NGUI UI/Prefeb/UI Popup Ads") as GameObject);
        UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Ok";
        UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(this.OnClickPop16);
    }
    /// <summary>
    /// Opens the popup for row 17, whose callback also uses the state 3 claim.
    /// </summary>
    void _Acheive17()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        UIController.Instance.m_popup = NGUITools.AddChild(GameObject.Find("Popup Pos"), Resources.Load("NGUI UI/Prefeb/UI Popup Ads") as GameObject);
        UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Ok";
        UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(this.OnClickPop17);
    }
    /// <summary>
    /// Opens the popup for row 18 and sends its result to OnClickPop18.
    /// </summary>
    void _Acheive18()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        UIController.Instance.m_popup = NGUITools.AddChild(GameObject.Find("Popup Pos"), Resources.Load("NGUI UI/Prefeb/UI Popup Ads") as GameObject);
        UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Ok";
        UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(this.OnClickPop18);
    }
    /// <summary>
    /// Opens the popup for row 19, the highest index that Awake's delegate names can reach among
    /// the declared methods.
    /// </summary>
    void _Acheive19()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        UIController.Instance.m_popup = NGUITools.AddChild(GameObject.Find("Popup Pos"), Resources.Load("NGUI UI/Prefeb/UI Popup Ads") as GameObject);
        UIController.Instance.m_popup.GetComponent<UIPopup>().submitLabelKey.key = "Ok";
        UIController.Instance.m_popup.GetComponent<UIPopup>().SetClickDelegate(this.OnClickPop19);
    }

    // Update is called once per frame
    void Update () {
	
	}
}
