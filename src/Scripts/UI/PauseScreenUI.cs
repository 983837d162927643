/*
 * Pause overlay: showing it sets the TimeManager scale to 0, and Init disables the gameplay delta
 * time and syncs the mute button. Continue undoes both and returns to gameplay, and going to the
 * menu happens only after an interstitial ad.
 */
using UnityEngine;

public class PauseScreenUI : CustomScreen
{
    public PlayerConfigModule playerConfigModule;
    public ScreensController screensController;
    public ButtonMute buttonMute;

    public void Init()
    {
        Singleton<DeltaTimeController>.instance.DisableDeltaTime();
        buttonMute.SwapMuted(playerConfigModule.muted);
    } 

    public void Continue()
    {
        Singleton<DeltaTimeController>.instance.BackToLastState();
        screensController.GoToGameplayScreen(0.15f);
        // The clash overlay is enabled again on top when paused mid-clash.
        if(Singleton<GameController>.instance.isOnClash)
        {
            screensController.GoToClashScreen();
        }

        Singleton<TimeManager>.instance.SetTimeScale(1f);
    }

    public void GoToMainMenu()
    {
        Singleton<AdsManager>.instance.ShowInterstitial(_GoToMainMenu);
	}

    void _GoToMainMenu()
    {
        // The scale goes back to 1 before loading, undoing ShowScreen's 0.
        Singleton<TimeManager>.instance.SetTimeScale(1.0f);
        Singleton<SceneLoader>.instance.GoToMainMenuFromGame(false);
    }

    public void Mute()
    {
        playerConfigModule.SwapMuted();
        buttonMute.SwapMuted(playerConfigModule.muted);
    }

    public override void ShowScreen()
    {
        Singleton<TimeManager>.instance.SetTimeScale(0f);
    }
}
