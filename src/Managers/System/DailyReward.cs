/*
 * Holds one daily reward's configured duration and unit plus its runtime state and countdown; for
 * example, timer 2 in HOURS gives 7200 seconds.
 */
using NeonSoccer;

[System.Serializable]
public class DailyReward
{
    public enum DailyRewardState
    {
        NOT_ACTIVE,
        COUNTDOWN,
        READY_TO_CLAIM
    }

    public string id;
    public Reward reward;
    public float timer;
    public TimeUnit timeUnit;

    public DailyRewardState state { get; set; }
    public float currentTimer { get; set; }

    public float GetInitialTimerInSeconds()
    {
        return timer * RealTimeTimer.GetUnitSeconds(timeUnit);
    }
}
