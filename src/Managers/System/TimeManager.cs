/*
 * Tracks real time for the daily rewards and the ads timer. Each frame it feeds `Time.deltaTime`
 * to both. Across pauses and sessions it works out the elapsed seconds and applies them in one
 * step. Network time read at `Init` is the base, advanced by real seconds on each pause and saved
 * as ticks in `savedGame`. All time accounting waits until the menu tutorial has been passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class TimeManager : Singleton<TimeManager> {

    const string TAG = "TimeManager";
    public bool initialized { get; set;} 

    GameState savedGame;
    public DailyRewardsModule dailyRewardsController;
    public AdsModule adsModule;
    public PlayerConfigModule playerConfig;

    [Header("Delta Times")]
    public float gameplayDeltaTime;
    public bool updateGameplayDeltaTime;

    InternetTimeUtility internetTimeUtility;
    DateTime lastDateTime;
    float markTimeSinceStartup;
    bool internetAvailable;

	// Use this for initialization
	public void Init () {
        // `DataManager` updates this object in place when a save loads, so the stored reference
        // stays current.
        savedGame = DataManager.instance.savedGame;
        StartCoroutine(WaitDeltaTime());

        internetTimeUtility = new InternetTimeUtility();
        internetTimeUtility.Init();

        markTimeSinceStartup    = Time.realtimeSinceStartup;
        lastDateTime            = internetTimeUtility.GetNetworkTime();
        // A network time equal to `DateTime.MinValue` means no time was obtained, which is treated
        // as no internet.
        internetAvailable       = DateTime.Compare(lastDateTime, DateTime.MinValue) > 0;

        initialized = true;
    }

    public void OverwriteData() {
        float elapsedTime = 0.0f;
        DateTime oldDateTime = DateTime.MinValue;

        // Saved ticks of 0 (`MinValue`) mean no usable time was stored last session.
        if (savedGame.timeManagerSG.lastDateTimeTicks > 0)
            oldDateTime = new DateTime(savedGame.timeManagerSG.lastDateTimeTicks);

        // Elapsed time is measured only when both times are known. A save at 10:00 and network
        // time of 10:05 give 300 s, otherwise 0.
        if (DateTime.Compare(lastDateTime, DateTime.MinValue) > 0 && 
            DateTime.Compare(oldDateTime, DateTime.MinValue) > 0) 
            elapsedTime = (float)(lastDateTime - oldDateTime).TotalSeconds;

        ApplyElapsedTime(elapsedTime);
    }

    public void ApplicationPause()
    {
        if (!playerConfig.menuTutorialPassed)
            return;

        // Advances the base time by real seconds since the last mark, so 120 s played adds 120 s.
        // The mark is reset so the next pause adds only newer time.
        float elapsedTimeSinceStartup = Time.realtimeSinceStartup - markTimeSinceStartup;
        lastDateTime = lastDateTime.AddSeconds(elapsedTimeSinceStartup);

        UpdateGameState();
        markTimeSinceStartup = Time.realtimeSinceStartup;
    }

    public bool IsInternetAvailable()
    {
        return internetAvailable;
    }

    public void ApplicationResume()
    {
        // The mark was reset at pause, so this equals the time spent paused.
        float elapsedTime = Time.realtimeSinceStartup - markTimeSinceStartup;

        ApplyElapsedTime(elapsedTime);
    }

    void ApplyElapsedTime(float elapsedTime)
    {
        if (!playerConfig.menuTutorialPassed)
            return;
 
        // Both timed systems receive the same elapsed seconds.
        dailyRewardsController.ApplyElapsedTime(elapsedTime);
        adsModule.AddTime(elapsedTime);
    }

    public void SetTimeScale(float timeScale)
    {
        Time.timeScale = timeScale;
    }

    IEnumerator WaitDeltaTime()
    {
        // Game time is held at scale 0 for four frames after `Init`, then restored to 1.
        Time.timeScale = 0;
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        Time.timeScale = 1;
    }

    void Update()
    {
        if (!playerConfig.menuTutorialPassed || !initialized)
            return;

        dailyRewardsController.UpdateTime(Time.deltaTime);
        adsModule.AddTime(Time.deltaTime);

        // While the flag is off, `gameplayDeltaTime` stays 0, so anything reading it stands still.
        if (updateGameplayDeltaTime)
            gameplayDeltaTime = Time.deltaTime;
        else
            gameplayDeltaTime = 0;

        UpdateGameState();
    }

    void UpdateGameState() {
        // Without network time, 0 ticks are saved, so the next session applies no offline time.
        if (internetAvailable)
        {
            savedGame.timeManagerSG.lastDateTimeTicks = lastDateTime.Ticks;
        }else
        {
            savedGame.timeManagerSG.lastDateTimeTicks = DateTime.MinValue.Ticks;
        }
    }

}
