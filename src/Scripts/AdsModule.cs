/*
 * Gates interstitials behind a real-time timer and passes ad requests to a mediation service. Init
 * must run to set up the timer, and InitAdsServices starts the service and subscribes to its close
 * events. Each closed interstitial or rewarded video resets the timer. The timer's current value
 * is written to the saved game and restored from it.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Neon Soccer/Ads/Ads Module")]
public class AdsModule : Module 
{
    public RealTimeTimer currentTimer;
    public MediationService mediationService;

    public void RegisterToOnShowingAd(System.Action methodToRegister)
    {
        mediationService.OnShowingAd += methodToRegister;
    }

    public void ShowInterstitial(System.Action actionAfterInterstitial)
    {
        // Before the timer is reached, no ad is shown and the callback runs at once.
        if (currentTimer.IsTimeReached())
        {
            mediationService.ShowInterstitial(actionAfterInterstitial);
        }
        else
        {
            actionAfterInterstitial();
        }
    }

    public void ShowVideoRewarded(System.Action successfulCallback)
    {
        mediationService.ShowVideoRewarded(successfulCallback);
    }

    public override void Init()
    {
        currentTimer.Init(AdsTimerFinished);   
    }

    public void InitAdsServices()
    {
        mediationService.Init();
        mediationService.OnInterstitialClosed += OnAdClosed;
        mediationService.OnVideoRewardedClosed += OnAdClosed;
    }

    private void AdsTimerFinished()
    {
    }

    private void OnAdClosed()
    {
        currentTimer.ResetTimer();
    }

    public override void OverwriteData()
    {
        currentTimer.SetCurrentTimer(savedGame.adsModuleSG.currentTimerInterstitials);
    }

    public override void SetDefaultData(GameState savedGame)
    {
        base.SetDefaultData(savedGame);
        // A new save is seeded from the timer's timer field.
        savedGame.adsModuleSG.currentTimerInterstitials = currentTimer.timer;
    }

    public override void UpdateSavedGame()
    {
        savedGame.adsModuleSG.currentTimerInterstitials = currentTimer.GetCurrentTimer();
    }

    /// <summary>
    /// The timer advances only by what callers pass in here.
    /// </summary>
    public void AddTime(float deltaTime)
    {
        currentTimer.Update(deltaTime);
    }

    public bool IsInterstitialAvailable()
    {
        return mediationService.IsInterstitialAvailable();
    }

    public bool IsVideoRewardedAvailable()
    {
        return mediationService.IsVideoRewardedAvailable();
    }
}
