/*
 * Switches between the gameplay, pause and clash screens; gameplay and pause fade over 0.15 s,
 * while the clash calls pass no fade time.
 */
using UnityEngine;

public class ScreensController : MonoBehaviour
{
    public CustomScreen clashScreen;
    public CustomScreen gameplayScreen;
    public CustomScreen pauseScreen;

    public void GoToClashScreen()
    {
        clashScreen.EnableScreen();
    }

    /// <summary>
    /// Leaving pause or clash turns both off before gameplay fades in.
    /// </summary>
    public void GoToGameplayScreen(float gameplayScreenFadeTime)
    {
        clashScreen.DisableScreen();
        pauseScreen.DisableScreen(0.15f);
        gameplayScreen.EnableScreen(gameplayScreenFadeTime);
    }

    public void GoToPauseScreen()
    {
        gameplayScreen.DisableScreen(0.15f);
        pauseScreen.EnableScreen(0.15f);
    }

    public void DisableGameplayScreen(float gameplayScreenFadeTime)
    {
        gameplayScreen.DisableScreen(gameplayScreenFadeTime);
    }

    public void EnableGameplayScreen(float gameplayScreenFadeTime)
    {
        gameplayScreen.EnableScreen(gameplayScreenFadeTime);
    }

    public void DisableClashScreen()
    {
        clashScreen.DisableScreen();
    }
}
