using Heyzap;
using Xunit;

public class AdsTests
{
    [Fact]
    public void AnInterstitialShowsOnlyAfterTheFirstMatchOfASessionAndOnceTheAdTimerHasRun()
    {
        HeyzapAds.adsShown.Clear();
        GamePlayer player = Play.ReturningPlayer(Play.NewFolder(), data => data.adsModule.AddTime(90));

        // The saved timer has run, but the session's first match starts without an ad; leaving it by pause shows one.
        Shop.PlayTournament(player);
        Assert.Empty(HeyzapAds.adsShown);
        Assert.Equal("", player.Do("tap btPause", "wait 1", "tap btMainMenu", "wait 5"));
        Assert.Single(HeyzapAds.adsShown);

        // The ad restarted the timer: the next match starts without one; once it has run again, with one.
        Shop.PlayTournament(player);
        Assert.Single(HeyzapAds.adsShown);
        Assert.Equal("", player.Do("tap btPause", "wait 1", "tap btMainMenu", "wait 5"));
        Assert.Single(HeyzapAds.adsShown);
        Shop.WaitLong(player, 90);
        Shop.PlayTournament(player);
        Assert.Equal(2, HeyzapAds.adsShown.Count);

        // Played to the results, the timer has run again by the time "main menu" is tapped.
        for (int i = 0; i < 400 && !player.Do("show").Contains("lbSkip"); i++)
            player.Do("tap clashTouchZone", "wait 0.5");
        Assert.Equal("", player.Do("wait 10", "tap skipZone", "wait 1", "tap btResultsMainMenu", "wait 5"));
        Assert.Contains("MAIN_MENU", player.Do("show"));
        Assert.Equal(3, HeyzapAds.adsShown.Count);

        // An ad that the network fails to show lets the match start all the same.
        player.Do("tap btClaim", "wait 3");
        Shop.WaitLong(player, 90);
        try
        {
            HeyzapAds.failShows = true;
            Shop.PlayTournament(player);
        }
        finally
        {
            HeyzapAds.failShows = false;
        }
        Assert.Equal(3, HeyzapAds.adsShown.Count);
        Play.NoErrors();
    }

    [Fact]
    public void ARewardedVideoGrantsTheDoubleRewardOnlyWhenWatchedToTheEnd()
    {
        GamePlayer player = Play.ReturningPlayer(Play.NewFolder(), data => Shop.DailyRewards(data).PrepareTutorialRewardToClaim());
        player.Do("tap dailyRewardMachine", "wait 1");
        try
        {
            HeyzapAds.completeRewardedVideos = false;
            string skipped = player.Do("tap btClaimX2", "wait 3", "show");
            Assert.Contains("coins: 0", skipped);
            Assert.Contains("lbRewardCoins: 50", skipped);
        }
        finally
        {
            HeyzapAds.completeRewardedVideos = true;
        }

        string watched = player.Do("tap btClaimX2", "wait 3", "show");
        Assert.Contains("coins: 100", watched);
        Assert.DoesNotContain("lbRewardCoins", watched);
        Assert.True(Shop.Logged("video_reward", "placement", AdsManager.VideoRewardPlacement.DAILY_REWARD_X2));
        Play.NoErrors();
    }
}
