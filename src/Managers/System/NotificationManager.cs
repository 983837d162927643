/*
 * Android local notifications through a Java plugin class. `Init` must run first: it creates the
 * plugin handle, gets the current activity as context, and creates the notification channel. When
 * the app pauses, a daily-reward reminder is scheduled. When it resumes, every pending
 * notification is cancelled.
 */
using UnityEngine;

public class NotificationManager : Singleton<NotificationManager>{

    public bool initialized { get; set; }

    public DailyRewardsModule dailyRewardsModule;
    public PlayerConfigModule playerConfig;

    AndroidJavaClass pluginClass;
    AndroidJavaObject context;

    const string PLUGIN_CLASS = "com.zalvitia.neonsoccer.notifications.NotificationsPlugin";
    const string CHANNEL_ID = "NeonSoccerNotificationsID";
    const string DAILY_REWARD_NOTIFICATION_CALLBACK = "DailyRewardNotificationCallback";

    [Header("Notifications")]
    public Notification dailyRewardNotification;

    void OnApplicationPause(bool pause)
    {
        if (pause)
            ScheduleDailyRewardNotifications();
        else
            CancelAllNotifications();
    }

    private void ScheduleDailyRewardNotifications()
    {
        DailyReward dailyReward = dailyRewardsModule.GetCurrentDailyReward();
        // Schedules only after the menu tutorial, and only while the current reward is counting
        // down. The delay is the remaining timer rounded up, so 3600.2 s becomes 3601.
        if (playerConfig.menuTutorialPassed && dailyReward != null && dailyReward.state == DailyReward.DailyRewardState.COUNTDOWN)
            ScheduleNotification(dailyRewardNotification, Mathf.CeilToInt(dailyReward.currentTimer), DAILY_REWARD_NOTIFICATION_CALLBACK);
    }

    public void DailyRewardNotificationCallback()
    {
        // The name of this method is passed to the plugin as the notification callback.
        Singleton<AnalyticsManager>.instance.AppOpenedByDailyRewardNotification();
    }

    public void Init()
    {
        pluginClass = new AndroidJavaClass(PLUGIN_CLASS);
        // The plugin calls receive the current Unity activity as their context.
        context = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        pluginClass.CallStatic("createNotificationChannel", context, CHANNEL_ID);
        initialized = true;
    }

    private void ScheduleNotification(Notification notification, int delayInSeconds, string callbackMethodName)
    {
        // This GameObject's name and the callback method name are passed along to the plugin.
        pluginClass.CallStatic("scheduleNotification", context, CHANNEL_ID, notification.notificationID, delayInSeconds,
            notification.GetTitle(), notification.GetBody(), gameObject.name, callbackMethodName);
    }

    private void CancelAllNotifications()
    {
        // Also clears any reminder that is still pending when the app returns to the foreground.
        pluginClass.CallStatic("cancelAllNotifications", context);
    }
}
