/*
 * Drives the clickable daily-reward machine on the menu. Update refreshes the ready marker and
 * countdown label every frame from the rewards module. A click on a claimable reward raises
 * OnTicketObtained and shows the accumulated-rewards popup. When the popup calls RewardClaimed,
 * the reward is claimed and saved, then OnDailyRewardClaimed is raised. The claiming flag blocks
 * further clicks while the popup is open.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DailyRewardMachine : MonoBehaviour, IPointerClickHandler
{
    public static event Action OnTicketObtained;
    public static event Action OnDailyRewardClaimed;

    public DailyRewardsModule dailyRewardsModule;

    [Header("GUI References")]
    public Text lbTimeLeft;
    public GameObject readyToClaim;

    /// <summary>
    /// This flag is true from the click until RewardClaimed runs, and it blocks a second claim of
    /// the same reward.
    /// </summary>
    private bool claiming;

    public void Init()
    {
        claiming = false;
        UpdateGUI();
    }

    public void CheckSounds()
    {
        if (dailyRewardsModule.IsRewardReadyToClaim())
            Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_DAILY_REWARD_AVAILABLE, true, true);
    }

    public void StopSounds()
    {
        Singleton<AudioController>.instance.StopFX(AudioFX.AudioFXType.FX_DAILY_REWARD_AVAILABLE);
    }

    public void UpdateGUI()
    {
        DailyReward dailyReward = dailyRewardsModule.GetCurrentDailyReward();
        // The label is shown only when a current reward exists and is counting down.
        bool countdown = dailyReward != null && dailyReward.state == DailyReward.DailyRewardState.COUNTDOWN;

        readyToClaim.SetActive(dailyRewardsModule.IsRewardReadyToClaim());
        lbTimeLeft.gameObject.SetActive(countdown);
        if (countdown)
        {
            // The seconds are rounded up, and hours are total hours, so a day or more still shows
            // in the hours field. For example, 3661.2 seconds becomes 3662, shown as "01:01:02",
            // and 90000 seconds shows as "25:00:00".
            TimeSpan timeLeft = TimeSpan.FromSeconds(Mathf.Ceil(dailyReward.currentTimer));
            lbTimeLeft.text = string.Format("{0:00}:{1:00}:{2:00}", (int)timeLeft.TotalHours, timeLeft.Minutes, timeLeft.Seconds);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (claiming || !dailyRewardsModule.IsRewardReadyToClaim())
            return;

        claiming = true;
        StopSounds();
        Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_CASH_MACHINE);
        if (OnTicketObtained != null)
            OnTicketObtained();

        // The popup receives RewardClaimed as its callback. The reward itself is claimed only when
        // that callback runs, not on the click.
        Singleton<MenuController>.instance.popupVisualAccumulatedRewards.Show(dailyRewardsModule.GetCurrentDailyReward().reward, false, RewardClaimed);
    }

    private void RewardClaimed()
    {
        // The reward's id is logged before ClaimCurrentReward, so the id read is that of the
        // reward being claimed.
        Singleton<AnalyticsManager>.instance.LogDailyRewardClaimed(dailyRewardsModule.GetCurrentDailyReward().id);
        dailyRewardsModule.ClaimCurrentReward();
        // The saved game is updated before it is written to storage.
        Singleton<DataManager>.instance.UpdateSavedGame();
        Singleton<DataManager>.instance.SaveData();

        claiming = false;
        UpdateGUI();
        if (OnDailyRewardClaimed != null)
            OnDailyRewardClaimed();
    }

    void Update()
    {
        UpdateGUI();
    }
}
