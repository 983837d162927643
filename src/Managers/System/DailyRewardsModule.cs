/*
 * Cycles through configured daily rewards with one current at a time. The current index is -1
 * until a reward starts; the current reward counts down in seconds to READY_TO_CLAIM, and claiming
 * moves to the next index, wrapping to 0. Init resets all rewards, OverwriteData loads state from
 * the saved game and UpdateSavedGame writes it back. ApplyElapsedTime,
 * PrepareTutorialRewardToClaim and ClaimCurrentReward write back afterwards; UpdateTime does not.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Neon Soccer/Player/Daily Rewards")]
public class DailyRewardsModule : Module
{
    public DailyReward[] dailyRewards;
    private int currentDailyIndex;

    public override void SetDefaultData(GameState savedGame)
    {
        base.SetDefaultData(savedGame);
        this.savedGame.dailyRewardsControllerSG.SetDefaultValues(this);
    }

    public override void Init()
    {
        // -1 means no reward is current, so GetCurrentDailyReward returns null.
        currentDailyIndex = -1;
        for (int i = 0; i < dailyRewards.Length; i++)
            ResetDailyReward(i, DailyReward.DailyRewardState.NOT_ACTIVE);
    }

    public override void OverwriteData()
    {
        currentDailyIndex = savedGame.dailyRewardsControllerSG.currentDailyIndex;
        for (int i = 0; i < dailyRewards.Length; i++)
        {
            GameState.DailyRewardSG dailyRewardSG = savedGame.dailyRewardsControllerSG.GetDailyRewardSG(i);
            dailyRewards[i].state = dailyRewardSG.state;
            dailyRewards[i].currentTimer = dailyRewardSG.currentTimer;
        }
    }

    public override void UpdateSavedGame()
    {
        savedGame.dailyRewardsControllerSG.currentDailyIndex = currentDailyIndex;
        for (int i = 0; i < dailyRewards.Length; i++)
        {
            GameState.DailyRewardSG dailyRewardSG = savedGame.dailyRewardsControllerSG.GetDailyRewardSG(i);
            dailyRewardSG.state = dailyRewards[i].state;
            dailyRewardSG.currentTimer = dailyRewards[i].currentTimer;
        }
    }

    public void ApplyElapsedTime(float seconds)
    {
        UpdateTime(seconds);
        UpdateSavedGame();
    }

    public void UpdateTime(float dt)
    {
        DailyReward dailyReward = GetCurrentDailyReward();
        // Only a reward that is counting down advances; with no current reward, or one already
        // waiting to be claimed, the elapsed time is dropped.
        if (dailyReward == null || dailyReward.state != DailyReward.DailyRewardState.COUNTDOWN)
            return;

        dailyReward.currentTimer -= dt;
        // Overshoot is discarded, not carried over: a timer at 5 s given dt 8 s ends at 0 and
        // becomes claimable.
        if (dailyReward.currentTimer <= 0f)
        {
            dailyReward.currentTimer = 0f;
            dailyReward.state = DailyReward.DailyRewardState.READY_TO_CLAIM;
        }
    }

    public void PrepareTutorialRewardToClaim()
    {
        currentDailyIndex = 0;
        dailyRewards[0].state = DailyReward.DailyRewardState.READY_TO_CLAIM;
        dailyRewards[0].currentTimer = 0f;
        UpdateSavedGame();
    }

    public void ClaimCurrentReward()
    {
        // Expects currentDailyIndex to be a valid index, as after PrepareTutorialRewardToClaim or
        // a loaded save, because it indexes the array directly.
        ResetDailyReward(currentDailyIndex, DailyReward.DailyRewardState.NOT_ACTIVE);
        // Wraps after the last reward; with 7 rewards, index 6 goes to 0.
        currentDailyIndex = (currentDailyIndex + 1) % dailyRewards.Length;
        ResetDailyReward(currentDailyIndex, DailyReward.DailyRewardState.COUNTDOWN);
        UpdateSavedGame();
    }

    public DailyReward GetCurrentDailyReward()
    {
        return currentDailyIndex >= 0 ? dailyRewards[currentDailyIndex] : null;
    }

    public bool IsRewardReadyToClaim()
    {
        DailyReward dailyReward = GetCurrentDailyReward();
        return dailyReward != null && dailyReward.state == DailyReward.DailyRewardState.READY_TO_CLAIM;
    }

    /// <summary>
    /// Sets the state and restarts the timer at the full configured duration in seconds.
    /// </summary>
    private void ResetDailyReward(int index, DailyReward.DailyRewardState state)
    {
        dailyRewards[index].state = state;
        dailyRewards[index].currentTimer = dailyRewards[index].GetInitialTimerInSeconds();
    }
}
