/*
 * Spawns barriers in the order given by SetBarriersOrder, looping through it, and takes an
 * inactive pooled barrier of each required type. Each spawn gets a stencil value one higher than
 * the last one used.
 */
using UnityEngine;

public class BarrierPool : GameplayElementPool
{
    private int lastStencilValue;
    private Barrier.BarrierType[] barriersOrder;
    private int currentBarrierIndex;
    
    public Transform initialBarrierPosition;
    public float barrierSpeed;
    
    [Header("Editor References")]
    public Sprite[] maskSprites;

    protected override void ResetValues()
    {
        // Starts at 1, so the first barrier spawned receives 2.
        lastStencilValue = 1;
        currentBarrierIndex = 0;
    }
    
    public override void NextElement()
    {
        // Needs an inactive pooled barrier of the next type; GetNextBarrier returns null when
        // there is none.
        lastAcquiredObject = GetNextBarrier();
        numActiveObjects++;
        var barrier = (Barrier)lastAcquiredObject;
        lastStencilValue++;
        barrier.SetMaterialValues(lastStencilValue);
        // The spawn timer restarts only while the pool is spawning.
        if (spawning)
        {
            poolTimer.ResetTimer();    
        }
        barrier.SetBarrierValues(barrierSpeed);
        barrier.StartObject();
        barrier.ResetValues();
        barrier.gameObject.SetActive(true);
        
        currentBarrierIndex++;
    }

    public void SetBarriersOrder(Barrier.BarrierType[] barriersOrder)
    {
        currentBarrierIndex = 0;
        this.barriersOrder = barriersOrder;
    }

    Barrier GetNextBarrier()
    {
        Barrier barrier = null;
        // The modulo makes the order loop. With three types, the fourth spawn uses the first type
        // again.
        var nextBarrier = barriersOrder[currentBarrierIndex % barriersOrder.Length];
        
        for (int i = 0; i < pooledObjects.Length; i++)
        {
            Barrier barrierWithType = (Barrier)pooledObjects[i];
            if (barrierWithType.barrierType == nextBarrier && !barrierWithType.gameObject.activeSelf)
            {
                barrier = barrierWithType;
                break;
            }
        }

        return barrier;
    }

    protected override void SetSpecificFields(GameplayElement gameplayElement)
    {
    }
}
