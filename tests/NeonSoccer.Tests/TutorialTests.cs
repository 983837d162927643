/*
 * Drives the game through GamePlayer text commands (tap, wait, drag, show) and checks the gameplay
 * tutorial, the menu tutorial and the match results screen against the text the "show" dump prints
 * and against live controller state. Each test starts from a new save folder from Play.NewFolder.
 * Starting again with Play.Start on the same folder checks what was saved. Dialogue lines are
 * matched by their localized text, so the expected strings follow the localization.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The tutorials and the results screen (issue 9), through the player's scenes.
public class TutorialTests
{
    /// <summary>
    /// Builds the "label: text" form in which the show dump prints a dialogue line, looking the
    /// text up through the LocalizationManager singleton by the entry's message key.
    /// </summary>
    static string Said(DialogueEntry entry) => "lbDialogueEntry: " + Singleton<LocalizationManager>.instance.GetLocalizedText(entry.messageKey);

    [Fact]
    public void TheFirstMatchRunsTheGameplayTutorialToItsEndAndSavesItAsPassed()
    {
        string folder = Play.NewFolder();
        GamePlayer player = Play.Start(folder);
        // Taps through the screens before the first match; each wait gives a transition time to
        // finish before the next tap.
        player.Do("tap touchZone", "wait 1", "tap touchZone", "wait 1", "tap btAccept", "wait 6", "tap introTouchZone", "wait 3");
        GameplayTutorialController tutorial = Match.Game.gameplayTutorial;
        // Only the first entry of each tutorial dialogue is kept, as the marker that its step has
        // been reached.
        string[] said = tutorial.tutorialDialogueEntries.Select(d => Said(d.entries[0])).ToArray();

        // Snapshot taken while the hand is up, compared with one taken two seconds later.
        string waiting = player.Do("show");
        Assert.True(tutorial.tutorialHand.gameObject.activeSelf);
        Assert.Equal(waiting, player.Do("wait 2", "show"));        // the hand shows the drag; the clock waits for it
        player.Do("drag touchPlayerZone 100 0");
        Assert.False(tutorial.tutorialHand.gameObject.activeSelf);

        Match.Until(player, said[0]);
        player.Do("wait 0.5", "tap touchZone");
        Assert.True(tutorial.tutorialArrow.activeSelf);
        Match.Until(player, said[1]);
        // The second step appears only once the energy has reached the value set on that dialogue
        // entry.
        Assert.True(Match.Game.energyController.GetEnergyValue() >= tutorial.tutorialDialogueEntries[1].energyValue);
        player.Do("wait 0.5", "tap touchZone", "wait 1");
        Assert.True(tutorial.tutorialArrow.activeSelf);            // the energy arrow stays until the energy runs out
        Match.Until(player, said[2]);
        Assert.False(tutorial.tutorialArrow.activeSelf);
        // By the third step the match has moved into a clash in which the player is the
        // goalkeeper.
        Assert.Equal(GameController.GameState.ON_CLASH, Match.Game.gameState);
        Assert.Equal(SoccerPlayerType.GOALKEEPER, Match.Game.clashController.GetCurrentClash().myType);
        // From the fourth step on nothing else is checked: each line is dismissed with a tap and
        // the next one is awaited.
        foreach (string next in said.Skip(3))
        {
            player.Do("wait 0.5", "tap touchZone");
            Match.Until(player, next);
        }
        player.Do("wait 0.5", "tap touchZone");
        Match.Until(player, "lbVictory");
        player.Do("quit");

        // Restarting on the same folder opens MAIN_MENU, which shows that the passed tutorial was
        // saved.
        Assert.Contains("MAIN_MENU", Play.Start(folder).Do("show"));
        Assert.True(Play.Data.playerConfigModule.gameTutorialPassed);
        Play.NoErrors();
    }

    [Fact]
    public void TheFirstMenuVisitRunsTheMenuTutorialToItsEndAndSavesItAsPassed()
    {
        string folder = Play.NewFolder();
        Play.Start(folder);
        // COPPA is accepted and the gameplay tutorial is marked passed, then saved, so the next
        // start goes to the menu and its tutorial.
        Play.Data.playerConfigModule.AcceptCOPPA();
        Play.Data.CheckCOPPAState();
        Play.Data.playerConfigModule.PassGameTutorial();
        Play.Data.UpdateSavedGame();
        Play.Data.SaveData();
        GamePlayer player = Play.Start(folder);
        MenuTutorialController tutorial = Object.FindObjectOfType<MenuTutorialController>();
        // The entries of the three dialogues are flattened in order, so said[0] to said[4] index
        // lines across all three.
        string[] said = new[] { tutorial.dialogue1, tutorial.dialogue2, tutorial.dialogue3 }.SelectMany(d => d.entries).Select(Said).ToArray();

        Assert.Contains(said[0], player.Do("show"));
        Assert.Contains(said[1], player.Do("tap touchZone", "wait 1", "show"));
        player.Do("tap touchZone", "wait 1");
        Assert.True(tutorial.screenButtonsFade.activeSelf);
        // The tutorial's first booster pack is free, so buying it leaves 0 coins and 1 pack.
        Assert.Contains("lbGiftBoostersX1: Free!", player.Do("tap btGoToStore", "wait 2", "show"));
        string bought = player.Do("tap btBuyBoostersX1", "wait 1", "tap btBuy", "wait 3", "show");
        Assert.Contains("coins: 0  packs: 1", bought);
        Assert.Contains(said[2], bought);

        player.Do("tap touchZone", "wait 1", "tap btGoToOpenPacks", "wait 2");
        Assert.True(tutorial.openBoosterHand.gameObject.activeSelf);
        Assert.Contains("screen: OPEN_BOOSTERS", player.Do("drag topPack 0 300", "wait 3", "show"));
        Assert.False(tutorial.openBoosterHand.gameObject.activeSelf);
        string opened = player.Do("tap reverseCard0", "tap reverseCard1", "tap reverseCard2", "wait 3", "tap btDone", "wait 3", "show");
        Assert.Contains("packs: 0", opened);
        Assert.Contains("screen: MAIN_SCREEN", opened);
        Assert.Contains(said[3], opened);

        Assert.Contains(said[4], player.Do("tap touchZone", "wait 1", "show"));
        player.Do("tap touchZone", "wait 1");
        Assert.True(tutorial.getTicketHand.gameObject.activeSelf);
        Assert.Contains("lbRewardCoins: 50", player.Do("tap dailyRewardMachine", "wait 5", "show"));
        // Showing the 50-coin reward is not enough; the flag is set only once btClaim is tapped.
        Assert.False(Play.Data.playerConfigModule.menuTutorialPassed);
        Assert.Contains("coins: 50", player.Do("tap btClaim", "wait 3", "show"));
        Assert.True(Play.Data.playerConfigModule.menuTutorialPassed);
        // A fresh start on the same folder shows no dialogue line at all.
        Assert.DoesNotContain("lbDialogueEntry", Play.Start(folder).Do("show"));
        Assert.True(Play.Data.playerConfigModule.menuTutorialPassed);
        Play.NoErrors();
    }

    // Tournament 2 (x1.5, 80 coins for its first match) on its Medium timeline: steered to the goalkeeper, every clash won.
    // The won match's slice flashes green and back: a colour curve peaking halfway and ending at the start colour.
    static GamePlayer WinTheFirstMatchOfTournament2()
    {
        GamePlayer player = Match.Start(2, data =>
        {
            Tournament second = data.tournamentsDatabase.tournaments[1];
            data.cardsProgressionModule.AddCards(second.cardsToUnlock);
            data.cardsProgressionModule.tournamentsProgression.TournamentViewed(second);
            data.cardsProgressionModule.tournamentsProgression.SelectNextTimeline(second);
        });
        Match.Game.matchRestulControllerUI.colorCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
        Match.ToTheKeeper(player);
        Match.Until(player, "lbVictory: Victory!");
        return player;
    }

    /// <summary>
    /// Reads the text after the first "lbCoins: " up to the line end, and throws if the label is
    /// absent or the value is not a whole number.
    /// </summary>
    static int Coins(string screen) => int.Parse(screen.Split("lbCoins: ")[1].Split('\n')[0]);

    [Fact]
    public void TheResultsCountersEndAtTheWonCoinsTimesTheMultiplierPlusTheRewardPlayedOutOrSkipped()
    {
        GamePlayer player = WinTheFirstMatchOfTournament2();
        int coins = Coins(Match.Until(player, "coinsStickerAmount: x1.5"));
        // The cast truncates: 25 coins gives 37.5, which becomes 37.
        int multiplied = (int)(coins * 1.5f);
        Assert.Equal(multiplied, Coins(Match.Until(player, "coinsStickerAmount: +80")));
        // For example, 30 coins won gives 45 at the x1.5 sticker, then 45 + 80 = 125 once the +80
        // sticker shows, and 125 at the end and in accumHC.
        int won = multiplied + 80;
        Assert.Equal(won, Coins(Match.Until(player, "lbResultsMainMenu")));
        Assert.Equal(won, Play.Data.playerEconomy.accumHC);
        MatchResultControllerUI results = Match.Game.matchRestulControllerUI;
        // The slice ends at srcColor because the curve set for the match falls back to 0 at its
        // end.
        Assert.Equal(results.srcColor, results.tournamentProgressUI.progressSlices[0].color);

        // A second fresh win, skipped with skipZone, has to show the same total at once and leave
        // the slice at srcColor as well.
        Assert.Equal(won, Coins(WinTheFirstMatchOfTournament2().Do("tap skipZone", "show")));
        results = Match.Game.matchRestulControllerUI;
        Assert.Equal(results.srcColor, results.tournamentProgressUI.progressSlices[0].color);
        Play.NoErrors();
    }
}
