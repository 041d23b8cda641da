/*
 * Runs a store panel that sells rubies and grants them for rewarded ads. While the panel is
 * enabled, its ad button is registered with InputAdsId and that helper's cool time is started.
 * When the panel is disabled, the button is removed. Reward callbacks add rubies to
 * DataManager.Instance.haveRuby only when the popup result says so. Purchase handlers play a click
 * sound and pass a product constant to the serialized IAPManager, which has to be assigned in the
 * inspector before any purchase handler runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIAngryPoint : MonoBehaviour
{
    public UIDraggableCamera DragSkinCamera;
    /// <summary>
    /// Ad button shared with InputAdsId; its first child must carry a UISprite, whose fill shows
    /// whether a reward video is ready.
    /// </summary>
    public GameObject ads;

    [SerializeField]
    private IAPManager iAPManager;

    void Start()
    { 
    }

    void Update()
    {
    }

    void OnEnable()
    {
        // OnEnable and OnDisable pair up, so the button is registered only while the panel is
        // enabled.
        InputAdsId.instance.InputAdsButton(ads);
        InputAdsId.instance.OnCoolTime();
    }

    void OnDisable()
    {
        InputAdsId.instance.DeleteAdsButton(ads);
    }

    /// <summary>
    /// Polls once per frame and never exits on its own. A loaded, showable video sets the fill to
    /// 1. A loaded video that cannot be shown yet sets the fill to AdsManager's remaining-time
    /// rate. With no video loaded, the sprite is left as it was.
    /// </summary>
    IEnumerator checkInitReWardVideo()
    {
        while (true)
        {
            yield return null;

            if (AdsManager.instance.IsLoadedRewardVideo() && AdsManager.instance.CanShowRewardVideo())
            {
                ads.transform.GetChild(0).GetComponent<UISprite>().fillAmount = 1.0f;
                continue;
            }
            else if (AdsManager.instance.IsLoadedRewardVideo() && !AdsManager.instance.CanShowRewardVideo())
            {
                ads.transform.GetChild(0).GetComponent<UISprite>().fillAmount = AdsManager.instance.GetRemainTimeRate();
                continue;
            }
        }
    }

    #region Inapp Click
    void LeftButtonClick()
    {
        // Left passes +50 on x and right passes -50; MoveCamera decides how that offset scrolls
        // the skins.
        DragSkinCamera.MoveCamera(new Vector2(50, 0));
    }
    void RightButtonClick()
    {
        DragSkinCamera.MoveCamera(new Vector2(-50, 0));
    }

    #endregion

    #region ReWard Click
    /// <summary>
    /// Ad callback: only SUBMIT adds 2000 rubies; CANCEL and DOUBLE add nothing.
    /// </summary>
    void ReWard(UIPopupState popupState)
    {
        if (popupState == UIPopupState.SUBMIT) DataManager.Instance.haveRuby.Value += 2000;
    }

    /// <summary>
    /// Popup answer: SUBMIT grants 1000 rubies at once. DOUBLE plays a rewarded ad whose callback,
    /// ReWard, grants 2000 on SUBMIT. Any other answer only plays the click.
    /// </summary>
    void ShowReWard(UIPopupState state)
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);

        if (state == UIPopupState.SUBMIT)
        {
            DataManager.Instance.haveRuby.Value += 1000;
        }
        else if (state == UIPopupState.DOUBLE)
        {
            AdsManager.instance.ShowRewardAd(ReWard, false);           
        }
    }

    /// <summary>
    /// Shows the ad only while AdsManager says it can; otherwise the click does nothing.
    /// </summary>
    public void ReWardAP()
    {
        if(AdsManager.instance.CanShowRewardVideo())
            AdsManager.instance.ShowRewardAd(ReWard, false);
    }

    #endregion

    #region InApp

    public void InApp777Click()
    {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
    }

    /// <summary>
    /// InApp001Click to InApp005Click buy the 15000, 50000, 90000, 200000 and 700000 ruby products
    /// in that order, with no confirmation popup.
    /// </summary>
    void InApp001Click()
    {
        Debug.Log("InApp001Click");
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);

        iAPManager.BuyProductID(IAPManager.kProductNameruby15000);
    }
    void InApp002Click()
    {
        Debug.Log("InApp002Click");
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);

        iAPManager.BuyProductID(IAPManager.kProductNameruby50000);
    }
    void InApp003Click()
    {
        Debug.Log("InApp003Click");
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);

        iAPManager.BuyProductID(IAPManager.kProductNameruby90000);
    }
    void InApp004Click()
    {
        Debug.Log("InApp004Click");
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);

        iAPManager.BuyProductID(IAPManager.kProductNameruby200000);
    }
    void InApp005Click()
    {
        Debug.Log("InApp005Click");
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);

        iAPManager.BuyProductID(IAPManager.kProductNameruby700000);
    }

    /// <summary>
    /// OnClick001 to OnClick005 are popup-confirmed versions of the same five purchases: only
    /// SUBMIT buys, while CANCEL and DOUBLE buy nothing.
    /// </summary>
    void OnClick001(UIPopupState state)
    {
        if (state == UIPopupState.SUBMIT)
        {
            iAPManager.BuyProductID(IAPManager.kProductNameruby15000);
        }
        else if (state == UIPopupState.CANCEL)
        {

        }
    }

    void OnClick002(UIPopupState state)
    {
        if (state == UIPopupState.SUBMIT)
        {
            iAPManager.BuyProductID(IAPManager.kProductNameruby50000);
        }
        else if (state == UIPopupState.CANCEL)
        {

        }
    }

    void OnClick003(UIPopupState state)
    {
        if (state == UIPopupState.SUBMIT)
        {
            iAPManager.BuyProductID(IAPManager.kProductNameruby90000);
        }
        else if (state == UIPopupState.CANCEL)
        {

        }
    }

    void OnClick004(UIPopupState state)
    {
        if (state == UIPopupState.SUBMIT)
        {
           iAPManager.BuyProductID(IAPManager.kProductNameruby200000);
        }
        else if (state == UIPopupState.CANCEL)
        {

        }
    }

    void OnClick005(UIPopupState state)
    {
        if (state == UIPopupState.SUBMIT)
        {
           iAPManager.BuyProductID(IAPManager.kProductNameruby700000);
        }
        else if (state == UIPopupState.CANCEL)
        {

        }
    }
    #endregion    
}
