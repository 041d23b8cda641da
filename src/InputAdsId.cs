using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Starts the ad SDK and keeps the rewarded-ad buttons on screen, whose child 0 sprite shows the
/// video's cooldown.
/// </summary>
public class InputAdsId
{
    // App id (placeholder)
    private const string APP_ID = "ADMOB_APP_ID_PLACEHOLDER";

    private static InputAdsId _instance = null;
    public static InputAdsId instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new InputAdsId();
            }
            return _instance;
        }
    }

    private List<GameObject> m_adsButtons = new List<GameObject>();

    public void InitAds()
    {
        MobileAds.Initialize(APP_ID);
        AdsManager.instance.RequestRewardVideo();
    }

    public void InputAdsButton(GameObject adsButton)
    {
        if (!m_adsButtons.Contains(adsButton))
        {
            m_adsButtons.Add(adsButton);
        }
    }

    public void DeleteAdsButton(GameObject adsButton)
    {
        m_adsButtons.Remove(adsButton);
    }

    /// <summary>
    /// A loaded video shows a full sprite when it can be shown, else the remaining-time rate.
    /// </summary>
    public void OnCoolTime()
    {
        // Buttons of popups closed without unregistering are gone
        m_adsButtons.RemoveAll(adsButton => adsButton == null);

        if (!AdsManager.instance.IsLoadedRewardVideo())
        {
            return;
        }

        float fill = AdsManager.instance.CanShowRewardVideo() ? 1.0f : AdsManager.instance.GetRemainTimeRate();

        for (int i = 0; i < m_adsButtons.Count; i++)
        {
            m_adsButtons[i].transform.GetChild(0).GetComponent<UISprite>().fillAmount = fill;
        }
    }
}
