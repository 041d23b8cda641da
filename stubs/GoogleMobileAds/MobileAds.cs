// Stand-in for Google Mobile Ads' MobileAds: starting the SDK only logs.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Debug.Log("Ads: initialized " + appId);
        }
    }
}
