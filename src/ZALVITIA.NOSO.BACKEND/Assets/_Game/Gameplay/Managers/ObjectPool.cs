/*
 * Base class for timed spawners. Init creates a RealTimeTimer with TimeOver as its callback, and
 * UpdatePool advances it by the delta time the caller passes in. Each time TimeOver runs, it picks
 * a random inactive pooled object as lastAcquiredObject, counts it as active, re-arms the timer
 * only while spawning is true, and raises OnNextElement. ReleaseElement deactivates an object
 * again, and RestartPool resets the counters and every object; disabling the component triggers
 * RestartPool.
 */
using System;
using UnityEngine;

public abstract class ObjectPool : MonoBehaviour
{
    public PooleableObject lastAcquiredObject { get; set; }

    protected bool initialized;
    protected bool spawning;
    protected bool poolFinished;
    protected int numActiveObjects;

    public PoolType poolType;

    public event Action OnNextElement;

    protected RealTimeTimer poolTimer;

    public PooleableObject[] pooledObjects;

    /// <summary>
    /// Needs Init to have created poolTimer first; it also turns spawning back on after
    /// StopSpawning.
    /// </summary>
    public void SetPeriod(float poolPeriod)
    {
        this.poolTimer.timer = poolPeriod;
        this.poolTimer.timeUnit = TimeUnit.SECONDS;
        this.poolTimer.ResetTimer();

        this.spawning = true;
    }

    private void OnDisable()
    {
        // RestartPool checks poolTimer for null because the component can be disabled before Init
        // has run.
        this.RestartPool();
    }

    public virtual void Init()
    {
        this.poolTimer = new RealTimeTimer();
        this.spawning = true;
        this.poolFinished = false;
        this.numActiveObjects = 0;

        this.poolTimer.Init(this.TimeOver);

        this.initialized = true;
    }

    public bool IsInitialized()
    {
        return this.initialized;
    }

    /// <summary>
    /// Selects only by activeSelf and does not activate the chosen object; at least one pooled
    /// object must be inactive for the index to exist.
    /// </summary>
    protected virtual PooleableObject GetFreeObject()
    {
        PooleableObject[] freeObjects = Array.FindAll(this.pooledObjects, (PooleableObject x) => !x.gameObject.activeSelf);
        int index = UnityEngine.Random.Range(0, freeObjects.Length);
        return freeObjects[index];
    }

    /// <summary>
    /// After this, NextElement no longer resets the timer.
    /// </summary>
    public void StopSpawning()
    {
        this.spawning = false;
    }

    public virtual void TimeOver()
    {
        this.NextElement();
        this.LaunchOnNextElement();
    }

    protected void LaunchOnNextElement()
    {
        if (this.OnNextElement != null)
        {
            this.OnNextElement();
        }
    }

    /// <summary>
    /// The active count rises here, while ReleaseElement lowers it; the timer is reset only while
    /// spawning is true.
    /// </summary>
    public virtual void NextElement()
    {
        this.numActiveObjects++;
        this.lastAcquiredObject = this.GetFreeObject();
        if (this.spawning)
        {
            this.poolTimer.ResetTimer();
        }
    }

    public void ReleaseLastElement()
    {
        if (this.lastAcquiredObject != null)
        {
            this.ReleaseElement(this.lastAcquiredObject);
        }
    }

    public virtual void ReleaseElement(PooleableObject pooleableObject)
    {
        this.numActiveObjects--;
        pooleableObject.gameObject.SetActive(false);
    }

    public void UpdatePool(float deltaTime)
    {
        this.poolTimer.Update(deltaTime);
    }

    public float GetTimerState()
    {
        return this.poolTimer.GetNormalizedTimer();
    }

    public virtual void RestartPool()
    {
        this.spawning = true;
        this.poolFinished = false;
        this.numActiveObjects = 0;
        if (this.poolTimer != null)
        {
            this.poolTimer.ResetTimer();
        }
        for (int i = 0; i < this.pooledObjects.Length; i++)
        {
            // Each object resets its own values before it is hidden, so the whole pool starts
            // inactive.
            this.pooledObjects[i].ResetValues();
            this.pooledObjects[i].gameObject.SetActive(false);
        }
    }
}
