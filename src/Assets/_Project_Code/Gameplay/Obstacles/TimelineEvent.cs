/// <summary>
/// One spawning phase of a GameplayTimeline. After an initial wait it sets its pool's period and
/// forces a spawn with TimeOver. It then counts the pool's OnNextElement callbacks until numObjects
/// have spawned, unsubscribes and reports completed. Init binds the pool, StartEvent and Restart
/// clear the counters, and UpdateEvent ticks either the wait timer or the pool.
/// </summary>
[System.Serializable]
public class TimelineEvent : UnityEngine.ScriptableObject
{
    public string eventName;
    
    public RealTimeTimer initialWaitTimer;
    private bool initialWaitTimePassed;

    public PoolType poolType;
    public float poolPeriod;
    public int numObjects;
    private int objetsSpawned;
    
    protected ObjectPool objectPool;
    private bool completed;

    public virtual void Construct(string eventName)
    {
        this.eventName = eventName;
        initialWaitTimer = new RealTimeTimer(0, TimeUnit.SECONDS, false, null);
        poolType = PoolType.BARRIER;
        poolPeriod = 0;
        numObjects = 1;
    }
    
    public void Init(GameplayTimeline timeline)
    {
        // GetPoolByPoolType returns null when the timeline has no pool of this type, so the Init
        // call below needs one to exist.
        objectPool = timeline.GetPoolByPoolType(poolType);
        objectPool.Init();
        
        objetsSpawned = 0;
        initialWaitTimePassed = false;
        completed = false;
        initialWaitTimer.Init(InitialWaitTimePassed);
    }

    public virtual void StartEvent()
    {
        initialWaitTimePassed = false;
        objetsSpawned = 0;
        completed = false;
    }

    void InitialWaitTimePassed()
    {
        objectPool.OnNextElement += OnNextElement;
        initialWaitTimePassed = true;
        
        objectPool.SetPeriod(poolPeriod);
        objectPool.TimeOver();
    }

    public void Finish()
    {
        objectPool.OnNextElement -= OnNextElement;
        completed = true;
        objetsSpawned = 0;
    }

    private void OnNextElement()
    {
        objetsSpawned++;
        // Because the check is >=, a numObjects of 0 or 1 both finish on the first spawn.
        if (objetsSpawned >= numObjects)
        {
            Finish(); 
        }
    }

    public void UpdateEvent(float deltaTime)
    {
        if (initialWaitTimePassed)
        {
            objectPool.UpdatePool(deltaTime);
        }
        else
        {
            initialWaitTimer.Update(deltaTime);   
        }
    }

    public void Restart()
    {
        completed = false;
        objetsSpawned = 0;
        initialWaitTimePassed = false;
        initialWaitTimer.ResetTimer();
    }

    public bool IsCompleted()
    {
        return completed;
    }

    public float GetDuration()
    {
        // Example: 5 objects with poolPeriod 2 and an initialWaitTimer.timer of 3 give 13.
        return numObjects * poolPeriod + initialWaitTimer.timer;
    }
}
