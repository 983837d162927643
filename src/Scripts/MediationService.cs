/*
 * Abstract ad provider that subclasses implement. They raise the close and showing events through
 * the protected Fire methods, because an event can only be invoked from the class that declares
 * it.
 */
using UnityEngine;

public abstract class MediationService : ScriptableObject
{
    public event System.Action OnInterstitialClosed;
    public event System.Action OnVideoRewardedClosed;
    public event System.Action OnShowingAd;

    public abstract void Init();
    public abstract void ShowInterstitial(System.Action actionAfterAd);
    public abstract void ShowBanner();
    public abstract void ShowVideoRewarded(System.Action successfulCallback);
    public abstract bool IsInterstitialAvailable();
    public abstract bool IsVideoRewardedAvailable();

    protected void FireOnInterstitialClosed()
    {
        // Each Fire method does nothing when no handler is subscribed.
        if (OnInterstitialClosed != null)
        {
            OnInterstitialClosed();
        }
    }

    protected void FireOnVideoRewardedClosed()
    {
        if (OnVideoRewardedClosed != null)
        {
            OnVideoRewardedClosed();
        }
    }

    protected void FireOnShowingAd()
    {
        if (OnShowingAd != null)
        {
            OnShowingAd();
        }
    }
}
