/*
 * Counts down a duration in seconds, minutes or hours; Update takes deltas in seconds and converts
 * them to the timer's unit. It calls onTimeReached each time zero is reached. A looping timer
 * refills by the duration and keeps running; otherwise it holds at zero until ResetTimer or
 * SetCurrentTimer.
 */
using System;

[Serializable]
public class RealTimeTimer
{
    public float timer;
    public TimeUnit timeUnit;
    public bool loop;

    private float currentTimer;
    private bool timeReached;
    private Action onTimeReached;

    public RealTimeTimer()
    {
    }

    public RealTimeTimer(float timer, TimeUnit timeUnit, bool loop, Action onTimeReached)
    {
        this.timer = timer;
        this.timeUnit = timeUnit;
        this.loop = loop;
        Init(onTimeReached);
    }

    public void Init(Action onTimeReached)
    {
        this.onTimeReached = onTimeReached;
        ResetTimer();
    }

    public void Update(float deltaTime)
    {
        if (timeReached)
            return;

        // In MINUTES, a 30 s delta removes 0.5 from currentTimer.
        currentTimer -= deltaTime / GetUnitSeconds(timeUnit);
        if (currentTimer <= 0f)
        {
            if (loop)
                currentTimer += timer;
            else
            {
                currentTimer = 0f;
                timeReached = true;
            }

            if (onTimeReached != null)
                onTimeReached();
        }
    }

    public void ResetTimer()
    {
        currentTimer = timer;
        timeReached = false;
    }

    public bool IsTimeReached()
    {
        return timeReached;
    }

    public float GetCurrentTimer()
    {
        return currentTimer;
    }

    public void SetCurrentTimer(float currentTimer)
    {
        this.currentTimer = currentTimer;
        timeReached = currentTimer <= 0f;
    }

    public float GetNormalizedTimer()
    {
        return timer > 0f ? currentTimer / timer : 0f;
    }

    public static float GetUnitSeconds(TimeUnit timeUnit)
    {
        switch (timeUnit)
        {
            case TimeUnit.MINUTES: return 60f;
            case TimeUnit.HOURS: return 3600f;
            default: return 1f;
        }
    }
}
