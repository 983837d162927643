/*
 * Implements the mediation service on the Heyzap SDK. Init registers display listeners, starts the
 * SDK and fetches video and incentivized ads. The listeners then turn SDK state strings into the
 * base class events and run the callback stored by the last Show call. Interstitial requests
 * prefer a video ad over a static one, and a rewarded video runs its success callback only on a
 * complete result.
 */
using UnityEngine;
using Heyzap;

[CreateAssetMenu(menuName = "Neon Soccer/Ads/Fyber Mediation")]
public class FyberMediation : MediationService
{
    /// <summary>
    /// State strings compared against the adState value passed to the listeners.
    /// </summary>
    private const string AD_STATE_SHOW = "show";
    private const string AD_STATE_HIDE = "hide";
    private const string AD_STATE_CLICK = "click";    
    private const string AD_STATE_FAILED = "failed";
    private const string AD_STATE_AVAILABLE = "available";
    private const string AD_STATE_FETCH_FAILED = "fetch_failed";
    private const string AD_STATE_AUDIO_STARTING = "audio_starting";
    private const string AD_STATE_AUDIO_FINISHED = "audio_finisehd";
    private const string AD_STATE_INCENTIVIZED_RESULT_COMPLETE = "incentivized_result_complete";
    private const string AD_STATE_INCENTIVIZED_RESULT_INCOMPLETE = "incentivized_result_incomplete";

    private System.Action successfulVideoRewardedCallback;
    private System.Action actionAfterInterstitial;

    private bool viewedRewardedVideoSuccessfully;

    private string publisherID = "YOUR_HEYZAP_PUBLISHER_ID";

    public override void Init()
    {
        HeyzapAds.SetGdprConsent(true);
        // Video and static interstitials share one listener, so both close the same way.
        HZVideoAd.SetDisplayListener(InterstitialListener);
        HZInterstitialAd.SetDisplayListener(InterstitialListener);
        HZIncentivizedAd.SetDisplayListener(RewardedListener);
        HeyzapAds.Start(publisherID, 0);

        HZVideoAd.Fetch();
        HZIncentivizedAd.Fetch();
    }

    private void InterstitialListener(string adState, string adTag)
    {
        if(adState == AD_STATE_SHOW)
        {
            FireOnShowingAd();
        }
        // A failed display is treated like a hide, so the caller's follow-up still runs and the
        // closed event still fires.
        if(adState == AD_STATE_HIDE || adState == AD_STATE_FAILED)
        {
            InterstitialClosed();
        }
    }

    private void InterstitialClosed()
    {
        // The callback runs before OnInterstitialClosed fires, so the caller continues before
        // subscribers such as the ads module reset their timer.
        actionAfterInterstitial();
        actionAfterInterstitial = null;
        FireOnInterstitialClosed();
    }

    public override void ShowInterstitial(System.Action actionAfterInterstitial)
    {
        this.actionAfterInterstitial = actionAfterInterstitial;
        if (IsInterstitialAvailable())
        {
            if (HZVideoAd.IsAvailable())
            {
                HZVideoAd.Show();
            }
            else
            {
                HZInterstitialAd.Show();
            }
        }
        else
        {
            // With nothing available, the callback runs immediately and OnInterstitialClosed is
            // not fired.
            actionAfterInterstitial();
            this.actionAfterInterstitial = null;
        }
    }

    public override bool IsInterstitialAvailable()
    {
        return HZInterstitialAd.IsAvailable() || HZVideoAd.IsAvailable();
    }

    private void VideoRewardedClosed()
    {
        // An incomplete result skips the success callback, but the closed event fires either way
        // and the flag is cleared for the next video.
        if(viewedRewardedVideoSuccessfully)
        {
            successfulVideoRewardedCallback();
            successfulVideoRewardedCallback = null;
        }
        FireOnVideoRewardedClosed();
        viewedRewardedVideoSuccessfully = false;
    }

    public override void ShowVideoRewarded(System.Action successfulCallback)
    {
        successfulVideoRewardedCallback = successfulCallback;
        ShowRewardedVideo();
    }

    private void ShowRewardedVideo()
    {
        // If no incentivized ad is available, nothing is shown and no callback runs.
        if(IsVideoRewardedAvailable())
        {
            HZIncentivizedAd.Show();
        }
    }

    private void RewardedListener(string adState, string adTag)
    {
        if(adState == AD_STATE_SHOW)
        {
            FireOnShowingAd();
        }
        if(adState == AD_STATE_INCENTIVIZED_RESULT_COMPLETE)
        {
            viewedRewardedVideoSuccessfully = true;
            VideoRewardedClosed();
        }
        if(adState == AD_STATE_INCENTIVIZED_RESULT_INCOMPLETE)
        {
            viewedRewardedVideoSuccessfully = false;
            VideoRewardedClosed();
        }
    }

    public override bool IsVideoRewardedAvailable()
    {
        return HZIncentivizedAd.IsAvailable();
    }

    public override void ShowBanner()
    {
       
    }
    
}
