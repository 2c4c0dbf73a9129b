// Stand-in for the AdColony SDK for Unity (beside the enums and IAds in src/AdColony/AdColony.cs): an interstitial request is never filled.
using System;

namespace AdColony
{
    public class AppOptions
    {
        public AdOrientationType AdOrientation { get; set; }
    }

    public class AdOptions
    {
    }

    public class Zone
    {
    }

    public class InterstitialAd
    {
    }

    public static class Ads
    {
        public static event Action OnRequestInterstitialFailed;
        public static event Action<InterstitialAd> OnRequestInterstitial;
        public static event Action<InterstitialAd> OnExpiring;
        public static event Action<string, bool, string, int> OnRewardGranted;
        public static event Action<InterstitialAd> OnClosed;

        public static void Configure(string appId, AppOptions appOptions, params string[] zoneIds)
        {
        }

        public static void RequestInterstitialAd(string zoneId, AdOptions adOptions)
        {
            if (OnRequestInterstitialFailed != null) OnRequestInterstitialFailed();
        }

        // No ad is ever filled, so there is none to show.
        public static void ShowAd(InterstitialAd ad)
        {
        }
    }
}
