/*
 * Timeline event that only sets its pool type to defenders.
 */
using UnityEngine;

public class DefenderTimelineEvent : TimelineEvent
{
    public override void Construct(string eventName)
    {
        base.Construct(eventName);
        poolType = PoolType.DEFENDERS;
    }
}
