/*
 * Routes ad requests from game code to the ads module and runs the caller's follow-up one frame
 * after the ad flow completes. Interstitials are skipped when the player config has ads disabled.
 * Rewarded videos are shown regardless of that setting, and each request is logged to analytics
 * with its placement.
 */
using UnityEngine;

public class AdsManager : Singleton<AdsManager> 
{
    public AdsModule adsModule;
    public PlayerConfigModule playerConfig;

    /// <summary>
    /// Holds a single pending callback, so a new request made before the previous ad finishes
    /// replaces it.
    /// </summary>
    private System.Action actionAfterAd;

    public enum VideoRewardPlacement
    {
        VIDEO_CARD,
        DAILY_REWARD_X2,
        MATCH_REWARD_X2,
        SKIP_30_MIN
    }

    public bool IsInterstitialAvailable()
    {
        return adsModule.IsInterstitialAvailable();
    }

    public bool IsVideoRewardedAvailable()
    {
        return adsModule.IsVideoRewardedAvailable();
    }

    public void ShowInterstitial(System.Action actionAfterInterstitial)
    {
        if(playerConfig.adsEnabled)
        {
            actionAfterAd = actionAfterInterstitial;
            adsModule.ShowInterstitial(ActionAfterAd);
        }
        else
        {
            if(actionAfterInterstitial != null)
            {
                actionAfterInterstitial();
            }
        }
    }

    public void ShowVideoRewarded(System.Action successfulCallback, VideoRewardPlacement placement)
    {
        actionAfterAd = successfulCallback;
        adsModule.ShowVideoRewarded(ActionAfterAd);
        Singleton<AnalyticsManager>.instance.LogVideoReward(placement);
    }

    private void ActionAfterAd()
    {
        // Runs the stored callback a frame later through a coroutine, instead of inside the
        // module's callback.
        StartCoroutine(WaitFrame(actionAfterAd));
    }

    System.Collections.IEnumerator WaitFrame(System.Action action)
    {
        yield return null;
        if (action != null)
        {
            action();
        }
    }
}
