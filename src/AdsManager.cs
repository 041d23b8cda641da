/*
 * Uses the Google Mobile Ads SDK to run three ad formats. Each rewarded request builds a new
 * RewardedAd. ShowRewardAd only shows a video that has already loaded. When the reward is earned,
 * the handler records when the cooldown ends, runs the caller's callback with SUBMIT, and loads
 * the next video. CanShowRewardVideo refreshes the cooldown flag before reading it.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using Ad_Reward;

/// <summary>
/// Loads and shows the rewarded video, the interstitial and the banner; the video's cooldown is
/// kept in a RewardData.
/// </summary>
public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Awake sets this to the most recently awakened instance, and other scripts reach the manager
    /// through it.
    /// </summary>
    public static AdsManager instance;

    // Ad unit ids (placeholders)
    private const string REWARD_AD_ID = "REWARD_AD_UNIT_ID_PLACEHOLDER";
    private const string INTERSTITIAL_AD_ID = "INTERSTITIAL_AD_UNIT_ID_PLACEHOLDER";
    private const string BANNER_AD_ID = "BANNER_AD_UNIT_ID_PLACEHOLDER";

    private RewardedAd m_rewardedAd;
    private InterstitialAd m_interstitialAd;
    private BannerView m_bannerView;

    private RewardData m_rewardData;

    // Called with SUBMIT once the shown video has paid its reward
    private ClickDelegate m_onRewardDone;

    void Awake()
    {
        instance = this;

        // The cooldown starts open, so a video can be offered before the player has watched any.
        m_rewardData.b_canShow = true;
    }

    #region Reward Video
    public void RequestRewardVideo()
    {
        // The handlers are attached before LoadAd, so they are in place when the load completes.
        m_rewardedAd = new RewardedAd(REWARD_AD_ID);
        m_rewardedAd.OnAdLoaded += HandleRewardedAdLoaded;
        m_rewardedAd.OnUserEarnedReward += HandleUserEarnedReward;
        m_rewardedAd.LoadAd(new AdRequest.Builder().Build());
    }

    public bool IsLoadedRewardVideo()
    {
        return m_rewardedAd != null && m_rewardedAd.IsLoaded();
    }

    public bool CanShowRewardVideo()
    {
        // Refreshes b_canShow from the time of the last watch
        m_rewardData.GetRemainTimeUntilCanShow();
        return m_rewardData.b_canShow;
    }

    public float GetRemainTimeRate()
    {
        return m_rewardData.GetRemainTimeRate();
    }

    public void ShowRewardAd(ClickDelegate onDone, bool isQuestReward)
    {
        // When no video is loaded, this call only starts a load and returns; onDone is not stored
        // or called, so the caller has to try again.
        if (!IsLoadedRewardVideo())
        {
            RequestRewardVideo();
            return;
        }

        m_onRewardDone = onDone;
        m_rewardData.b_isQuestReward = isQuestReward;
        m_rewardedAd.Show();
    }

    void HandleRewardedAdLoaded(object sender, EventArgs args)
    {
        InputAdsId.instance.OnCoolTime();
    }

    void HandleUserEarnedReward(object sender, Reward reward)
    {
        // The next video can be shown once the cooldown has passed
        m_rewardData.lastWatch_dateTime = DateTime.Now.AddSeconds(RewardData.COOLTIME);
        m_rewardData.b_canShow = false;

        // The callback is taken and cleared before it runs, so a callback that calls ShowRewardAd
        // again keeps the new callback it stores.
        ClickDelegate onDone = m_onRewardDone;
        m_onRewardDone = null;
        onDone(UIPopupState.SUBMIT);

        // Loading the next video here lets the following ShowRewardAd find one ready.
        RequestRewardVideo();
    }
    #endregion

    #region Interstitial
    public void ShowInterstitialAd()
    {
        if (m_interstitialAd == null)
        {
            RequestInterstitialAd();
        }

        m_interstitialAd.Show();

        // Loads the next one
        RequestInterstitialAd();
    }

    void RequestInterstitialAd()
    {
        m_interstitialAd = new InterstitialAd(INTERSTITIAL_AD_ID);
        m_interstitialAd.LoadAd(new AdRequest.Builder().Build());
    }
    #endregion

    #region Banner
    public void ShowBanner()
    {
        // The banner is created and loaded on the first show only; later calls show the same view,
        // and HideBanner keeps it for reuse.
        if (m_bannerView == null)
        {
            m_bannerView = new BannerView(BANNER_AD_ID, AdSize.Banner, AdPosition.Bottom);
            m_bannerView.LoadAd(new AdRequest.Builder().Build());
        }

        m_bannerView.Show();
    }

    public void HideBanner()
    {
        if (m_bannerView != null)
        {
            m_bannerView.Hide();
        }
    }
    #endregion
}
