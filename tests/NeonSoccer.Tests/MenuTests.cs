/*
 * Menu tests start a returning player whose save was seeded by a setup callback, then drive the
 * menus by tapping named objects and reading the player's text dump of labels, screens and scenes.
 * Each check pairs what the dump shows with the data modules, the audio snapshot or the screen
 * width behind it. Several tests quit and restart in the same folder to prove a change was saved.
 * MenuGame gathers the lookups they share: cards by id, tournament progression and the name of the
 * mixer's current snapshot.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The main menu, its screens and the back stack, the accumulated rewards, tournaments, settings and the debug screen.
public class MenuTests
{
    [Fact]
    public void TheMainMenuShowsBalancesProgressAndNewMarksAndEachButtonOpensItsScreen()
    {
        GamePlayer player = Play.ReturningPlayer(Play.NewFolder(), d =>
        {
            d.playerEconomy.DepositHC(250);
            d.cardsProgressionModule.AddPacks(d.boostersDatabase.GetBoosters(2, "booster_normal"));
            d.cardsProgressionModule.AddCards(MenuGame.Cards("card_09")); // page 2: the album marks page 1's cards viewed as the menu loads
        });

        string main = player.Do("show");
        // Owned packs, unseen cards and newly unlocked tournaments each raise an "ex" mark on the
        // main menu; 1/12 counts the single owned card against the album's total.
        foreach (string shown in new[] { "lbHC: 250", "lbPacksQuantity: 2", "lbCardsProgression: 1/12", "exPacksToOpen", "exNewCards", "exNewTournaments" })
            Assert.Contains(shown, main);

        // Each pair is a button and the screen it opens; the top bar's packs button leads to the
        // same screen as the main packs button.
        string[][] buttons =
        {
            new[] { "btGoToTournaments", "TOURNAMENTS" }, new[] { "btGoToStore", "STORE" }, new[] { "btGoToOpenPacks", "OPEN_BOOSTERS" },
            new[] { "btGoToAlbum", "ALBUM" }, new[] { "btGoToSettings", "SETTINGS" }, new[] { "btGoToDebug", "DEBUG" },
            new[] { "btTopbarPacks", "OPEN_BOOSTERS" }
        };
        foreach (string[] button in buttons)
        {
            Assert.Contains("screen: " + button[1], player.Do("tap " + button[0], "wait 1", "show"));
            // Back must return to the main menu after every screen, so each button is checked from
            // the same starting screen.
            Assert.Contains("screen: MAIN_SCREEN", player.Do("back", "wait 1", "show"));
        }
        Play.NoErrors();
    }

    [Fact]
    public void BackReturnsOneStepAtATimeAndIsIgnoredWhileDisabled()
    {
        GamePlayer player = Play.ReturningPlayer(Play.NewFolder());
        player.Do("tap btGoToTournaments", "wait 2", "tap btTournament1", "wait 1");

        // The first back only closes the tournament's details, so the list screen stays and its
        // play label is gone.
        string list = player.Do("back", "wait 1", "show");
        Assert.Contains("screen: TOURNAMENTS", list);
        Assert.DoesNotContain("lbPlay", list);
        Assert.Contains("screen: MAIN_SCREEN", player.Do("back", "wait 1", "show"));
        // Back on the main menu itself has nowhere to go and leaves the screen unchanged.
        Assert.Contains("screen: MAIN_SCREEN", player.Do("back", "wait 1", "show"));

        player.Do("tap btGoToAlbum", "wait 1");
        Singleton<Backbutton>.instance.Disable();
        // While the back button is disabled, both the back command and the album's own back button
        // are ignored, so the album stays open.
        Assert.Contains("screen: ALBUM", player.Do("back", "tap btBackAlbum", "wait 1", "show"));
        Singleton<Backbutton>.instance.Enable();
        Assert.Contains("screen: MAIN_SCREEN", player.Do("tap btBackAlbum", "wait 1", "show"));
        Play.NoErrors();
    }

    [Fact]
    public void AccumulatedRewardsAreShownInTurnAndClaimedOnce()
    {
        string folder = Play.NewFolder();
        GamePlayer player = Play.ReturningPlayer(folder, d => d.AccumulateReward(new NeonSoccer.Reward(120,
            d.boostersDatabase.GetBoosters(1, "booster_normal"), new List<Card>(MenuGame.Cards("card_04", "card_09")))));

        // The reward is shown one part at a time: coins first, then packs, then cards, and each
        // claim adds only the part being shown to the balances.
        Assert.Contains("lbRewardCoins: 120", player.Do("wait 1", "show"));
        string packs = player.Do("tap btClaim", "wait 1", "show");
        Assert.Contains("coins: 120  packs: 0", packs);
        Assert.Contains("lbRewardPacks: 1", packs);
        string cards = player.Do("tap btClaim", "wait 1", "show");
        Assert.Contains("coins: 120  packs: 1", cards);
        Assert.Contains("lbRewardCards: 2", cards);
        // The third claim shows the cards face down; tapping each reverse reveals it.
        string flipped = player.Do("tap btClaim", "wait 1", "tap reverseCard0", "tap reverseCard1", "wait 1", "show");
        Assert.Contains("lbReverseCard0Title: Quick Winger", flipped);
        Assert.Contains("lbCardsProgression: 2/12", player.Do("tap btDone", "wait 1", "show"));
        Assert.Equal(2, Play.Data.cardsProgressionModule.cardsCollection.Count);
        player.Do("quit");

        // After a restart the claimed reward is neither shown again nor added twice: the balances
        // and card count are unchanged.
        string again = Play.Start(folder).Do("wait 2", "show");
        Assert.Contains("coins: 120  packs: 1", again);
        Assert.DoesNotContain("lbRewardsTitle", again);
        Assert.Equal(2, Play.Data.cardsProgressionModule.cardsCollection.Count);
        Play.NoErrors();
    }

    [Fact]
    public void CompletingTheAlbumBringsTheUniqueCardPopupWhoseClaimAddsTheCard()
    {
        // The database may list its cards in any order, the random card first.
        GamePlayer player = Play.ReturningPlayer(Play.NewFolder(), d =>
        {
            d.cardsDatabase.allCards = d.cardsDatabase.allCards.Reverse().ToArray();
            // Every numbered card except the first is added; the popup's claim supplies card #00,
            // bringing the count to 12/12 and emptying the accumulated special cards.
            d.cardsProgressionModule.AddCards(d.cardsDatabase.numberedCards[1..]);
        });

        string popup = player.Do("wait 1", "show");
        Assert.Contains("lbUniqueCardNumber: #00", popup);
        Assert.Contains("lbUniqueBody: You completed the album!", popup);
        string claimed = player.Do("tap btClaimCard", "wait 1", "show");
        Assert.DoesNotContain("lbUniqueBody", claimed);
        Assert.Contains("lbCardsProgression: 12/12", claimed);
        Assert.Empty(Play.Data.cardsProgressionModule.accumulatedSpecialCards);
        Play.NoErrors();
    }

    [Fact]
    public void OwningItsCardsUnlocksATournamentRevealedOnce()
    {
        string folder = Play.NewFolder();
        // These three cards fill both of tournament 2's locks but only one of tournament 3's two,
        // so only tournament 2 unlocks.
        GamePlayer player = Play.ReturningPlayer(folder, d => d.cardsProgressionModule.AddCards(MenuGame.Cards("card_04", "card_05", "card_08")));

        // Half a second in, the lock marks already show which cards are owned. Three seconds later
        // the reveal has removed tournament 2's lock, marked it viewed and scrolled the list to
        // it.
        string reveal = player.Do("tap btGoToTournaments", "wait 0.5", "show");
        foreach (string shown in new[] { "lbLock2Card0Owned", "lbLock2Card1Owned", "lbLock3Card0Owned", "lbLocked3" })
            Assert.Contains(shown, reveal);
        Assert.DoesNotContain("lbLock3Card1Owned", reveal);

        string revealed = player.Do("wait 3", "show");
        Assert.DoesNotContain("lbLocked2", revealed);
        Assert.Contains("lbLocked3", revealed);
        Assert.True(MenuGame.Tournaments.IsTournamentViewed("tournament_02"));
        Transform revealedElement = Engine.liveObjects.Single(g => g.name == "tournament2").transform;
        Assert.Equal(revealedElement.parent.parent.position.y, revealedElement.position.y, 1);   // scrolled to it
        Assert.Contains("lbNextMatchCoins: 80", player.Do("tap btTournament2", "wait 1", "show"));
        player.Do("quit");

        player = Play.Start(folder);
        // Once viewed, the tournament no longer raises the main menu's new mark after a restart,
        // and it stays unlocked.
        Assert.DoesNotContain("exNewTournaments", player.Do("show"));
        Assert.DoesNotContain("lbLocked2", player.Do("tap btGoToTournaments", "wait 0.5", "show"));
        Play.NoErrors();
    }

    [Fact]
    public void ATapOnALockedTournamentDoesNothing()
    {
        GamePlayer player = Play.ReturningPlayer(Play.NewFolder());
        string tapped = player.Do("tap btGoToTournaments", "wait 2", "tap btTournament3", "wait 1", "show");
        Assert.Contains("lbLocked3", tapped);
        Assert.DoesNotContain("lbNextMatch", tapped);
        // The details never opened, so there is no play button to tap and the player reports no
        // active object.
        Assert.Contains("no active object", player.Do("tap btPlay"));
        Play.NoErrors();
    }

    [Fact]
    public void ATournamentsDetailsShowItsProgressAndPlayStartsTheNextTimeline()
    {
        GamePlayer player = Play.ReturningPlayer(Play.NewFolder(), d =>
        {
            MenuGame.Tournaments.UnlockTournament(d.tournamentsDatabase.tournaments[0]);
            // One match won makes the next match the tournament's second: the first progress slice
            // is white and the second is not, and play loads Medium and records timeline index 1.
            MenuGame.Tournaments.MatchWon("tournament_01");
        });

        string details = player.Do("tap btGoToTournaments", "wait 2", "tap btTournament1", "wait 1", "show");
        Assert.Contains("lbNextMatchCoins: 80", details);
        Assert.Contains("lbNextMatchPacks: 1", details);
        Assert.Contains("lbTournamentCoins: 300", details);
        TournamentProgressUI progress = Object.FindObjectOfType<TournamentProgressUI>();
        Assert.Equal(Color.white, progress.progressSlices[0].color);
        Assert.NotEqual(Color.white, progress.progressSlices[1].color);

        Assert.Contains("scenes: PRE_START, GAME, LOADING", player.Do("tap btPlay", "wait 5", "show"));
        Assert.Equal("Medium", Object.FindObjectOfType<MatchController>().timeline.name);
        Assert.Equal(1, MenuGame.Tournaments.GetTournamentStateById("tournament_01").lastTimelineIndex);
        Play.NoErrors();
    }

    [Fact]
    public void SettingsChangeLanguageGraphicsAndSoundAndANewStartKeepsThem()
    {
        string folder = Play.NewFolder();
        GamePlayer player = Play.ReturningPlayer(folder);
        Assert.Equal("Menu", MenuGame.Snapshot);

        // Language, graphics and mute each toggle with one tap; low graphics halves the width to
        // 540, and mute switches the mixer to its Muted snapshot.
        string changed = player.Do("tap btGoToSettings", "wait 1", "tap btLanguage", "tap btGraphics", "tap btMute", "show");
        foreach (string shown in new[] { "lbTitleSettings: Ajustes", "lbLanguage: Español", "lbLowGraphics: Gráficos altos", "lbVolume: Sonido desactivado" })
            Assert.Contains(shown, changed);
        Assert.Equal(540, Screen.width);
        Assert.Equal("Muted", MenuGame.Snapshot);
        player.Do("quit");

        player = Play.Start(folder);
        Assert.Contains("lbGoToAlbum: Álbum", player.Do("show"));
        Assert.Equal(540, Screen.width);
        Assert.Equal("Muted", MenuGame.Snapshot);
        // Tapping graphics and mute again after the restart switches both back, to width 1080 and
        // the Menu snapshot, while the language stays Spanish.
        string restored = player.Do("tap btGoToSettings", "wait 1", "tap btGraphics", "tap btMute", "show");
        Assert.Contains("lbVolume: Sonido activado", restored);
        Assert.Equal(1080, Screen.width);
        Assert.Equal("Menu", MenuGame.Snapshot);
        Play.NoErrors();
    }

    [Fact]
    public void TheDebugScreensTimelineButtonStartsAMatchWithThatTimeline()
    {
        GamePlayer player = Play.ReturningPlayer(Play.NewFolder());

        Assert.Contains("lbTimelineHard: Hard", player.Do("tap btGoToDebug", "wait 1", "show"));
        Assert.Contains("scenes: PRE_START, GAME, LOADING", player.Do("tap btTimelineHard", "wait 5", "show"));
        Assert.Equal("Hard", Object.FindObjectOfType<MatchController>().timeline.name);

        // Back in the menu, a goalkeeper button of the same screen starts the first tournament's match.
        player.Do("tap introTouchZone", "wait 3", "tap btPause", "wait 1", "tap btMainMenu", "wait 5");
        // Portero3 is called directly on the screen component instead of through a tap, and it
        // must load the game scene.
        Object.FindObjectOfType<SelectGoalkeeperScreen>().Portero3();
        Assert.Contains("scenes: PRE_START, GAME, LOADING", player.Do("wait 5", "show"));
        Play.NoErrors();
    }
}

// The game's own parts the menu tests set up or read.
public static class MenuGame
{
    /// <summary>
    /// Looks up each id in the cards database and casts the result to a numbered card, so an id
    /// that names a card of another kind throws.
    /// </summary>
    public static NumberedCard[] Cards(params string[] ids)
    {
        return System.Array.ConvertAll(ids, id => (NumberedCard)Play.Data.cardsDatabase.GetCardByID(id));
    }

    public static TournamentsProgressionModule Tournaments => Play.Data.cardsProgressionModule.tournamentsProgression;

    /// <summary>
    /// Read through the muted snapshot's mixer, this is whichever snapshot is current: Menu or
    /// Muted in these tests.
    /// </summary>
    public static string Snapshot => Singleton<AudioController>.instance.snapshotMuted.audioMixer.currentSnapshot.name;
}
