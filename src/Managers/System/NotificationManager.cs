using UnityEngine;

public class NotificationManager : Singleton<NotificationManager>{

    public bool initialized { get; set; }

    public DailyRewardsModule dailyRewardsModule;
    public PlayerConfigModule playerConfig;

    AndroidJavaClass pluginClass;
    AndroidJavaObject context;

    const string CHANNEL_ID = "NeonSoccerNotificationsID";
    const string DAILY_REWARD_NOTIFICATION_CALLBACK = "DailyRewardNotificationCallback";

    [Header("Notifications")]
    public Notification dailyRewardNotification;

    void OnApplicationPause(bool pause)
    {
    }

    private void ScheduleDailyRewardNotifications()
    {
    }

    public void DailyRewardNotificationCallback()
    {
    }

    public void Init()
    {
    }

    private void ScheduleNotification(Notification notification, int delayInSeconds, string callbackMethodName)
    {
    }

    private void CancelAllNotifications()
    {
    }
}
