// Stand-in for Google Mobile Ads' Reward: what a rewarded ad pays when it has been watched.
using System;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }
}
