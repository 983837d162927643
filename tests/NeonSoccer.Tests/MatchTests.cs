using System;
using UnityEngine;
using Xunit;

// Matches played through the player (issue 8) and the low frame rate popup (issue 10, item 10). A returning player's first match in a tournament runs the Medium timeline:
// the right charger passes at 5 s of the timeline, the posts at 9.4 s and 10.9 s, the first defender's versus at 12.5 s,
// the across barriers at 15 s and 16.5 s, the left discharger at 19.4 s, the second defender's versus at 21 s, the goalkeeper's versus at 24 s.
public class MatchTests
{
    [Fact]
    public void AGoalScoredAndOneConcededShowOnTheResultsOnlyAfterTheLastChancePlay()
    {
        GamePlayer player = Match.Start();
        int turnedOn = 0;
        // Handlers go on every pooled small barrier before play, so turn-ons of reused barriers
        // are counted too.
        foreach (PooleableObject barrier in Match.Game.matchController.pools[1].pooledObjects)
            ((BarrierSmall)barrier).statesSpriteAnimation[0].OnStateEnter += (state, frame) => turnedOn += state == "TURNING_ON" ? 1 : 0;
        Match.Until(Match.ToTheKeeper(player), "lbMatchResult: 1 - 0");
        // On the Easy timeline the energy runs out: the ball is lost, then the goalkeeper's clash is lost too.
        Match.Until(player, s => Match.Game.clashController.GetCurrentClash().myType == SoccerPlayerType.GOALKEEPER);
        Match.Until(player, "lbMatchResult: 1 - 1", win: false);

        // Medium again: the clock runs out on the way, the goalkeeper's clash is the last play.
        Match.ToTheKeeper(player);
        string lastChance = Match.Until(player, "lbMatchTime: LAST CHANCE!");
        Assert.DoesNotContain("lbVictory", lastChance);
        Assert.Equal(6, turnedOn);                              // the small barriers of both Mediums and of the Easy, reused ones too

        string results = Match.Until(player, "lbVictory: Victory!");
        Assert.Contains("lbMyTeamScore: 2", results);
        Assert.Contains("lbEnemyTeamScore: 1", results);
        // The coins are shown as nine zero-padded digits, e.g. 120 as "000000120".
        Assert.Contains("lbCoins: " + Play.Data.playerEconomy.accumHC.ToString("D9"), Match.Until(player, "lbResultsMainMenu"));
        Assert.Equal(GameController.GameState.FINISHED, Match.Game.gameState);
        Play.NoErrors();
    }

    [Fact]
    public void ChargersFillTheEnergyAndDischargersHitsAndRedTapsDrainIt()
    {
        GamePlayer player = Match.Start();
        // The loaded asset is edited before its timeline runs, so the Easy timeline's area comes
        // as a discharger.
        Resources.Load<ChargerAreaTimelineEvent>("Timelines/Easy/02_charger_area").areaType = ChargerArea.AreaType.DISCHARGE;
        // One lane right at 0 s; the energy is read at 4.6 s, just before the charger at 5 s.
        float before = Match.Steer(player, 0f, 100, 4.6f, 0);   // in the right lane when the charger comes
        // At 6 s the charger has passed, and the drag takes the striker back to the centre.
        Assert.True(Match.Steer(player, 6f, -100) > before + 0.1f, "the right charger fills");

        Match.Until(player, s => Match.Game.gameState == GameController.GameState.ON_CLASH);
        before = Match.Game.energyController.GetEnergyValue();
        player.Do("wait 0.3", "tap clashTouchZone", "wait 1");
        // One tap on the red ball costs 0.2 energy, compared to three decimals.
        Assert.Equal(before - 0.2f, Match.Game.energyController.GetEnergyValue(), 3);
        Match.Until(player, s => Match.Game.gameState == GameController.GameState.PLAYING);

        before = Match.Steer(player, 14f, -100, 16.1f, 0);      // the left lane: the second across barrier hits it
        Assert.True(before - Match.Steer(player, 17f, 100) > 0.15f, "the across barrier's hit costs more than the run");
        before = Match.Steer(player, 18.6f, -100, 19.5f, 0);
        Assert.True(before - Match.Steer(player, 20f, 0) > 0.05f, "the left discharger drains faster than the run");

        // The energy runs out, the keeper's clash is won, the Easy timeline starts: its left area, made a discharger here, drains as fast.
        Match.Until(player, s => Match.Game.matchController.timeline.name == "Easy" && Match.Game.gameState == GameController.GameState.PLAYING);
        before = Match.Steer(player, 7.4f, 0);
        Assert.True(before - Match.Steer(player, 8f, 0) > 0.05f, "the next discharger drains as fast");
        Play.NoErrors();
    }

    [Fact]
    public void ACustomChargerAreaReusedFromThePoolTakesItsNewLayout()
    {
        GamePlayer player = Match.Start();
        // The Medium left area gets one square marked to discharge. The Easy area is custom with
        // no squares, so reuse must not keep the old mark.
        ChargerAreaTimelineEvent marked = Resources.Load<ChargerAreaTimelineEvent>("Timelines/Medium/06_charger_area");
        marked.areaType = ChargerArea.AreaType.CUSTOM;
        marked.dischargeSquares = new[] { new ChargerArea.DischargeSquare(0, 0) };
        Resources.Load<ChargerAreaTimelineEvent>("Timelines/Easy/02_charger_area").areaType = ChargerArea.AreaType.CUSTOM;

        Match.Until(Match.ToTheKeeper(player), s => Match.Game.gameState == GameController.GameState.ON_CLASH);
        Match.Until(player, s => Match.Game.gameState == GameController.GameState.PLAYING);
        float before = Match.Steer(player, 18.6f, -100, 19.5f, 0);
        Assert.True(before - Match.Steer(player, 20f, 0) > 0.05f, "the left area's one square marked to discharge drains");
        Match.Until(player, s => Match.Game.matchController.timeline.name == "Easy" && Match.Game.gameState == GameController.GameState.PLAYING);
        before = Match.Steer(player, 7.4f, 0);                  // the same area, on the left again, with no square marked
        Assert.True(Match.Steer(player, 8f, 0) > before + 0.1f, "it charges");
        Play.NoErrors();
    }

    [Fact]
    public void LosingTheLastMatchOfATournamentDoesNotShowItWon()
    {
        // Two recorded wins make this match the tournament's last.
        GamePlayer player = Match.Start(1, d =>
        {
            MenuGame.Tournaments.UnlockTournament(d.tournamentsDatabase.tournaments[0]);
            MenuGame.Tournaments.MatchWon("tournament_01");
            MenuGame.Tournaments.MatchWon("tournament_01");
        });
        string results = Match.Until(player, "lbVictory: Defeat", win: false);
        Assert.Contains("lbTournamentName: Neon Cup", results);
        Assert.DoesNotContain("Neon Cup won!", results);
        Play.NoErrors();
    }

    [Fact]
    public void ThePauseButtonStopsTheClockAndItsScreenMutesContinuesAndGoesToTheMainMenu()
    {
        GamePlayer player = Match.Start();
        player.Do("tap btPause", "wait 0.5");
        // The clock read 0.5 s after the pause must still read the same after 2 s more, then
        // change after Continue.
        string clock = Match.Game.matchController.GetFormattedMatchTime();
        Assert.Contains("lbVolume: Sound off", player.Do("wait 2", "tap btMute", "show"));
        Assert.Equal(clock, Match.Game.matchController.GetFormattedMatchTime());
        Assert.True(Play.Data.playerConfigModule.muted);
        Assert.Equal("Muted", MenuGame.Snapshot);

        player.Do("tap btContinue", "wait 1");
        Assert.NotEqual(clock, Match.Game.matchController.GetFormattedMatchTime());
        Assert.Contains("screen: MAIN_SCREEN", player.Do("tap btPause", "wait 0.5", "tap btMainMenu", "wait 5", "show"));
        Play.NoErrors();
    }

    [Fact]
    public void UnderTwentyFiveFramesASecondForFiveSecondsTheDowngradePopupOffersLowGraphicsAtHalfTheResolution()
    {
        GamePlayer player = Match.Start();
        player.Do("wait 6");                                    // 30 frames a second: no popup
        // Twenty frames a second: the popup needs five seconds under 25, so it is absent at 4.8 s
        // and shown by 5.2 s.
        player.frameStep = 1f / 20f;
        Assert.DoesNotContain("lbDowngradeBody", player.Do("wait 4.8", "show"));
        Assert.Contains("lbDowngradeBody", player.Do("wait 0.4", "show"));
        // The popup stops time, and choosing lower graphics starts it again.
        Assert.Equal(0f, Time.timeScale);

        int width = Screen.width, height = Screen.height;
        player.Do("tap btLowerGraphics");
        Assert.True(Play.Data.playerConfigModule.lowGraphicsSelected);
        // Both sides are halved, e.g. a width of 1080 becomes 540.
        Assert.Equal((width / 2, height / 2), (Screen.width, Screen.height));
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("lbDowngradeBody", player.Do("show"));
        Play.NoErrors();
    }
}

// Drives a match through the player: starts it from the tournaments screen, steers the striker between the lanes at
// moments of the timeline, and plays the clashes by tapping while the ball is green (to win) or red (to lose).
public static class Match
{
    public static GameController Game => Singleton<GameController>.instance;

    // A returning player's match in tournament `n`, past the intro.
    public static GamePlayer Start(int n = 1, Action<DataManager> setup = null)
    {
        GamePlayer player = Play.ReturningPlayer(Play.NewFolder(), setup);
        // The waits cover the tournaments screen, the match scene load and the intro.
        player.Do("tap btGoToTournaments", "wait 2", "tap btTournament" + n, "wait 1", "tap btPlay", "wait 6", "tap introTouchZone", "wait 3");
        return player;
    }

    // The way to the goalkeeper in the Medium timeline: over the right charger, back to the centre before the posts.
    public static GamePlayer ToTheKeeper(GamePlayer player)
    {
        // At 0.1 s one lane right, for the charger at 5 s; at 7 s back to the centre, before the
        // posts at 9.4 s.
        Steer(player, 0.1f, 100, 7f, -100);
        return player;
    }

    // Pairs of (timeline second, drag in pixels: 100 is one lane to the right, 0 none): waits for each moment, then drags.
    // Returns the energy at the last moment, before its drag.
    public static float Steer(GamePlayer player, params float[] moments)
    {
        float energy = 0f;
        for (int i = 0; i < moments.Length; i += 2)
        {
            // At most 900 steps of 0.03 s, 27 s, so a moment the timeline never reaches cannot
            // hang the run. The wait overshoots a moment by under one step.
            for (int frame = 0; frame < 900 && Second() < moments[i]; frame++)
                player.Do("wait 0.03");
            energy = Game.energyController.GetEnergyValue();
            // A zero drag is skipped, so that moment only reads the energy.
            if (moments[i + 1] != 0)
                player.Do("drag touchPlayerZone " + moments[i + 1] + " 0");
        }
        return energy;
    }

    /// <summary>
    /// The normalized state times the total time gives seconds: 0.25 of a 20 s timeline is 5 s.
    /// </summary>
    static float Second() => Game.matchController.timeline.GetNormalizedState() * Game.matchController.timeline.GetTotalTime();

    // Plays on until the player shows `text`, tapping the clash zone while the ball is green (win) or red (lose). Red taps come
    // 0.8 s apart, after the last one's feedback and energy loss: a tap still in its feedback when the clash is lost costs the
    // next clash its energy (ClashControllerUI applies it late).
    public static string Until(GamePlayer player, string text, bool win = true)
    {
        string screen = Until(player, s => s.Contains(text), win);
        Assert.Contains(text, screen);
        return screen;
    }

    public static string Until(GamePlayer player, Func<string, bool> done, bool win = true)
    {
        string screen = player.Do("show");
        // At most 3000 steps: 600 s of play when winning, 2400 s when losing.
        for (int step = 0; step < 3000 && !done(screen); step++)
        {
            // To win, a tap comes only while the ball is green; to lose, only while it isn't.
            if (screen.Contains("lbGreenBall") == win)
                player.Do("tap clashTouchZone");
            screen = player.Do(win ? "wait 0.2" : "wait 0.8", "show");
        }
        return screen;
    }
}
