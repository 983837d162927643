/*
 * Runs timeline events one after another. Init binds each event to its object pool and sums their
 * durations. UpdateTimeline advances the current event and moves to the next one when it reports
 * completion. After the last event the timeline stays completed until Restart. Events find their
 * pools through GetPoolByPoolType, which reads the array stored by Init. Progress is reported as
 * elapsed time over the summed total.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Neon Soccer/Match/Timeline")]
public class GameplayTimeline : ScriptableObject 
{
    public TimelineEvent loopEvent;
    public TimelineEvent[] timelineEvents;

    [Header("Others")] 
    public float extraTime;
    public bool overrideTournamentConfig;
    public EnergyConfig energyConfig;
    public BallClashConfig goalkeeperBallConfig;
    public BallClashConfig defenderBallConfig;
    public bool overrideMatchConfig;
    public AnimationCurve backgroundExpansionCurve;
    
    public float normalizedTimeToFadeStadium;
    public float normalizedTimeToStartVersusAnimation;

    private int currentEventIndex;
    private float totalTime;
    private float currentTimer;
    private ObjectPool[] pools;
    private bool completed;

    public void Init(ObjectPool[] pools)
    {
        // This has to be set before the loop below, because each event's Init looks up its pool
        // here.
        this.pools = pools;
        
        completed = false;
        currentTimer = 0;
        totalTime = 0;
        currentEventIndex = 0;
        for (int i = 0; i < timelineEvents.Length; i++)
        {
            timelineEvents[i].Init(this);
            totalTime += timelineEvents[i].GetDuration();
        }

        if (loopEvent != null)
        {
            loopEvent.Init(this);
        }
        
        // At least one event is needed, since index 0 is started straight away.
        timelineEvents[currentEventIndex].StartEvent();
    }

    public ObjectPool GetPoolByPoolType(PoolType poolType)
    {
        // Returns the first pool of the matching type, or null if none matches.
        ObjectPool poolFound = null;
        for (int i = 0; i < pools.Length; i++)
        {
            if (pools[i].poolType == poolType)
            {
                poolFound = pools[i];
                break;
            }
        }
        return poolFound;
    }

    void EventCompleted()
    {
        currentEventIndex++;
        if (currentEventIndex < timelineEvents.Length)
        {
            timelineEvents[currentEventIndex].StartEvent();   
        }
        else
        {
            completed = true;
        }
    }
    
    public void UpdateTimeline(float deltaTime)
    {
        if (completed) return;
        
        // The timer stops once completed is set, so the normalized state stops advancing after the
        // last event.
        currentTimer += deltaTime;
        timelineEvents[currentEventIndex].UpdateEvent(deltaTime);
        if (timelineEvents[currentEventIndex].IsCompleted())
        {
            EventCompleted();
        }
    }

    /// <summary>
    /// Restart neither rebinds pools nor recomputes totalTime; both keep their values from Init.
    /// </summary>
    public void Restart()
    {
        currentTimer = 0;
        currentEventIndex = 0;
        completed = false;
        for (int i = 0; i < timelineEvents.Length; i++)
        {
            timelineEvents[i].Restart();
        }

        timelineEvents[0].StartEvent();
    }

    public float GetTotalTime()
    {
        return totalTime;
    }

    public float GetNormalizedState()
    {
        // Example: events totalling 20 s with 5 s elapsed give 0.25. loopEvent is not part of
        // totalTime.
        return currentTimer / totalTime;
    }

    public bool IsTimelineCompleted()
    {
        return completed;
    }
}
