using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class DailyRewardTests
{
    [Fact]
    public void ClaimingAReadyRewardAddsItSavesAndTheNextCountdownRunsUntilReady()
    {
        string folder = Play.NewFolder();
        // The tutorial reward is made ready before the menu loads.
        GamePlayer player = Play.ReturningPlayer(folder, data => Shop.DailyRewards(data).PrepareTutorialRewardToClaim());
        Assert.Contains("lbReadyToClaim", player.Do("show"));

        Assert.Contains("lbRewardCoins: 50", player.Do("tap dailyRewardMachine", "wait 1", "show"));
        string claimed = player.Do("tap btClaim", "wait 3", "show");
        Assert.Contains("coins: 50", claimed);
        // Only the leading digits are matched, so seconds spent waiting don't matter: 00:04:5x is
        // just under five minutes.
        Assert.Contains("lbTimeLeft: 00:04:5", claimed);
        Assert.DoesNotContain("lbReadyToClaim", claimed);
        Assert.True(Shop.Logged("daily_reward_claimed", "daily_reward_id", "daily_1"));

        // Saved at the claim: a new start keeps the coins and the countdown; a tap while counting does nothing.
        player = Play.Start(folder);
        string counting = player.Do("tap dailyRewardMachine", "wait 1", "show");
        Assert.Contains("coins: 50", counting);
        Assert.Contains("lbTimeLeft: 00:04:5", counting);
        Assert.DoesNotContain("lbRewardCoins", counting);

        // 300 s cover the whole five-minute countdown.
        Shop.WaitLong(player, 300);
        string ready = player.Do("show");
        Assert.Contains("lbReadyToClaim", ready);
        Assert.DoesNotContain("lbTimeLeft", ready);
        Assert.Contains("lbRewardCoins: 100", player.Do("tap dailyRewardMachine", "wait 1", "show"));
        Play.NoErrors();
    }

    [Fact]
    public void TimeAwayCountsOnlyWhenTheNetworkTimeAnswers()
    {
        string folder = Play.NewFolder();
        DateTime now = new DateTime(2024, 5, 1, 12, 0, 0);
        // The given network time answers while the reward is claimed, 30 s pass and the game
        // quits.
        using (new NtpResponder(now))
        {
            GamePlayer player = Play.ReturningPlayer(folder, data =>
            {
                Shop.DailyRewards(data).PrepareTutorialRewardToClaim();
                Shop.DailyRewards(data).ClaimCurrentReward();
            });
            Shop.WaitLong(player, 30);
            player.Do("quit");
        }

        // No answer: the countdowns go on from where they were saved.
        string noTime = Play.Start(folder).Do("show");
        // About 30 s of the five minutes were used before quitting, so the countdown reads 4:2x.
        Assert.Contains("lbTimeLeft: 00:04:2", noTime);
        Assert.InRange(Play.Data.adsModule.currentTimer.GetCurrentTimer(), 50f, 60f);

        // Ten minutes later by the network clock: the reward is ready and the ad timer has run.
        using (new NtpResponder(now.AddMinutes(10)))
        {
            string later = Play.Start(folder).Do("show");
            Assert.Contains("lbReadyToClaim", later);
            Assert.DoesNotContain("lbTimeLeft", later);
            Assert.True(Play.Data.adsModule.currentTimer.IsTimeReached());
        }
        Play.NoErrors();
    }

    [Fact]
    public void TimeAwayBetweenPauseAndResumeCountsOnceAlsoAfterARewardedVideo()
    {
        GamePlayer player = Play.ReturningPlayer(Play.NewFolder(), data => Shop.DailyRewards(data).PrepareTutorialRewardToClaim());
        Assert.Contains("lbTimeLeft: 00:04:5", player.Do("tap dailyRewardMachine", "wait 1", "tap btClaimX2", "wait 3", "show"));
        // The X2 claim plays a rewarded video. Still, the 60 s between pause and resume take
        // exactly one minute off, 4:5x to 3:5x.
        Assert.Contains("lbTimeLeft: 00:03:5", player.Do("pause", "wait 60", "resume", "show"));
        Play.NoErrors();
    }

    [Fact]
    public void PausingSchedulesTheNotificationForTheTimeLeftAndResumingCancelsIt()
    {
        GamePlayer player = Play.ReturningPlayer(Play.NewFolder(), data =>
        {
            Shop.DailyRewards(data).PrepareTutorialRewardToClaim();
            Shop.DailyRewards(data).ClaimCurrentReward();
        });
        Assert.Contains("lbTimeLeft: 00:04:58", player.Do("show"));

        AndroidJavaObject.calls.Clear();
        player.Do("pause");
        object[] args = Assert.Single(AndroidJavaObject.calls, c => c.method == "scheduleNotification").args;
        // The delay passed to the plugin is the 298 s left when paused, matching 00:04:58.
        Assert.Equal(298, args[3]);
        Assert.Equal("Your reward is ready!", args[4]);

        player.Do("resume");
        Assert.Contains(AndroidJavaObject.calls, c => c.method == "cancelAllNotifications");

        // The plugin calls back the object and method it was given when the notification opens the game.
        Engine.liveObjects.Single(g => g.name == (string)args[6]).SendMessage((string)args[7]);
        Assert.Contains(UnityEngine.Analytics.Analytics.events, e => e.name == "app_opened_by_daily_reward_ntf");
        Play.NoErrors();
    }
}

// Answers NTP requests on this machine (port 123) with a given time, until disposed.
sealed class NtpResponder : IDisposable
{
    /// <summary>
    /// The socket is bound when the object is built, so requests that come before the thread runs
    /// wait in its buffer.
    /// </summary>
    readonly UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 123));
    readonly ulong seconds;

    public NtpResponder(DateTime time)
    {
        // NTP timestamps count seconds from 1900. The cast drops the fraction.
        seconds = (ulong)(time - new DateTime(1900, 1, 1)).TotalSeconds;
        // A background thread does not keep the process alive if Dispose is never reached.
        new Thread(Answer) { IsBackground = true }.Start();
    }

    void Answer()
    {
        try
        {
            while (true)
            {
                IPEndPoint client = null;
                udp.Receive(ref client);
                byte[] reply = new byte[48];
                reply[0] = 0x1C;
                // The low 32 bits of the seconds go big-endian into bytes 40 to 43, the transmit
                // timestamp's seconds: reply[43] gets the lowest byte. All other fields stay zero.
                for (int i = 0; i < 4; i++)
                    reply[43 - i] = (byte)(seconds >> (8 * i));
                udp.Send(reply, reply.Length, client);
            }
        }
        catch (SocketException) { }
        catch (ObjectDisposedException) { }
    }

    public void Dispose()
    {
        // Closing the socket makes the blocked Receive throw, which ends the loop through the
        // catches.
        udp.Close();
    }
}
