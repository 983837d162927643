/// <summary>
/// Waits for DailyRewardMachine's daily-reward-claimed event, and finishes on the first update
/// after it fires.
/// </summary>
public class AnimatedActionWaitForClaimedDailyReward : AnimatedActionWaitForEvent
{
    public AnimatedActionWaitForClaimedDailyReward(float waitTime) :
        base(waitTime, null, null)
    {
    }

    protected override void Listen(bool listen)
    {
        if (listen)
            DailyRewardMachine.OnDailyRewardClaimed += EventReceived;
        else
            DailyRewardMachine.OnDailyRewardClaimed -= EventReceived;
    }
}
