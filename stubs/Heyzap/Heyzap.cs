// Stand-in for the Heyzap ads SDK: fetched ads are available, Show calls the display listener as the SDK does, with
// the app in the background (paused) while the ad is on screen, or reports "failed" when a test makes shows fail.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public static bool completeRewardedVideos = true;
        public static bool failShows = false;
        public static readonly List<string> adsShown = new List<string>();

        public static void Start(string publisherId, int options)
        {
            HZVideoAd.available = HZInterstitialAd.available = HZIncentivizedAd.available = false;
        }

        public static void SetGdprConsent(bool consent) => Console.WriteLine("Heyzap: GDPR consent " + consent);

        internal static void Show(string kind, Action<string, string> listener, string result)
        {
            if (failShows) { listener?.Invoke("failed", "default"); return; }
            Console.WriteLine("Heyzap: showing " + kind + " ad");
            adsShown.Add(kind);
            Engine.SendApplicationPause(true);
            listener?.Invoke("show", "default");
            listener?.Invoke(result, "default");
            Engine.SendApplicationPause(false);
        }
    }

    public class HZVideoAd
    {
        public delegate void AdDisplayListener(string state, string tag);
        static AdDisplayListener listener;
        internal static bool available;
        public static void SetDisplayListener(AdDisplayListener listener) => HZVideoAd.listener = listener;
        public static void Fetch() => available = true;
        public static bool IsAvailable() => available;
        public static void Show()
        {
            if (available) HeyzapAds.Show("video", (s, t) => listener?.Invoke(s, t), "hide");
            else listener?.Invoke("failed", "default");
        }
    }

    public class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string state, string tag);
        static AdDisplayListener listener;
        internal static bool available;
        public static void SetDisplayListener(AdDisplayListener listener) => HZInterstitialAd.listener = listener;
        public static bool IsAvailable() => available;
        public static void Show()
        {
            if (available) HeyzapAds.Show("interstitial", (s, t) => listener?.Invoke(s, t), "hide");
            else listener?.Invoke("failed", "default");
        }
    }

    public class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);
        static AdDisplayListener listener;
        internal static bool available;
        public static void SetDisplayListener(AdDisplayListener listener) => HZIncentivizedAd.listener = listener;
        public static void Fetch() => available = true;
        public static bool IsAvailable() => available;
        public static void Show()
        {
            if (available) HeyzapAds.Show("incentivized", (s, t) => listener?.Invoke(s, t),
                HeyzapAds.completeRewardedVideos ? "incentivized_result_complete" : "incentivized_result_incomplete");
            else listener?.Invoke("failed", "default");
        }
    }
}
