/*
 * Base class for pooled objects; Init initialises every nested child pool, and ObjectPool calls
 * ResetValues before hiding an object.
 */
using UnityEngine;

public abstract class PooleableObject : MonoBehaviour
{
    private bool initialized;

    public ObjectPool[] childrenPools;

    public virtual void Init()
    {
        for (int i = 0; i < this.childrenPools.Length; i++)
        {
            this.childrenPools[i].Init();
        }
        this.initialized = true;
    }

    public bool IsInitialized()
    {
        return this.initialized;
    }

    public abstract void ResetValues();

    public abstract void StartObject();
}
