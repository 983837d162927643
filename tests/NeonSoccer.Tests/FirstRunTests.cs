/*
 * Two first-run tests drive a fresh data folder through the consent screen. Declining must quit
 * without saving the consent as accepted, so a restart shows COPPA again. Accepting must load the
 * tutorial tournament's match, and a later start in the same folder then opens the main menu
 * instead.
 */
using UnityEngine;
using Xunit;

public class FirstRunTests
{
    [Fact]
    public void DecliningTheConsentQuitsAndNothingIsSavedAsAccepted()
    {
        string folder = Play.NewFolder();
        GamePlayer player = Play.Start(folder);
        Assert.Contains("scenes: PRE_START, LOADING, COPPA", player.Do("show"));

        // Two taps on the touch zone, a second apart, lead to the consent popup.
        string popup = player.Do("tap touchZone", "wait 1", "tap touchZone", "wait 1", "show");
        Assert.Contains("lbAccept", popup);
        player.Do("tap btDecline");

        Assert.True(player.quit);
        Assert.False(Play.Data.playerConfigModule.coppaAccepted);
        Assert.Contains("COPPA", Play.Start(folder).Do("show"));
        Play.NoErrors();
    }

    [Fact]
    public void AcceptingStartsTheTutorialMatchAndALaterStartSkipsTheConsent()
    {
        string folder = Play.NewFolder();
        GamePlayer player = Play.Start(folder);
        player.Do("tap touchZone", "wait 1", "tap touchZone", "wait 1", "tap btAccept", "wait 6");

        Assert.Contains("scenes: PRE_START, GAME, LOADING", player.Do("show"));
        TournamentsDatabase tournaments = Play.Data.tournamentsDatabase;
        Assert.Same(tournaments.tutorialTournament, tournaments.selectedTournamnet);
        player.Do("quit");

        string later = Play.Start(folder).Do("show");
        Assert.Contains("MAIN_MENU", later);
        Assert.DoesNotContain("COPPA", later);
        Play.NoErrors();
    }
}
