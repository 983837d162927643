/// <summary>
/// Units for timer durations; RealTimeTimer.GetUnitSeconds converts each unit to seconds.
/// </summary>
public enum TimeUnit
{
    SECONDS,
    MINUTES,
    HOURS
}
