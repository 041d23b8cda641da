// Stand-in for Google Mobile Ads' BannerView (with AdSize and AdPosition): Show and Hide log a line.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class BannerView
    {
        private readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("Ads: banner loaded " + adUnitId);
        }

        public void Show()
        {
            Debug.Log("Ads: banner shown " + adUnitId);
        }

        public void Hide()
        {
            Debug.Log("Ads: banner hidden " + adUnitId);
        }
    }
}
