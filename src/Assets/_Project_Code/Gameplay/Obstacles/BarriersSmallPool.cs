/*
 * Pool of small barriers. SetNextBarrierSmallValues sets the next spawn's type and offsets before
 * NextElement runs. GetFreeObject returns only an inactive instance of that type, and each spawned
 * barrier is placed at srcPosition plus the stored displacements along its own right and forward
 * axes.
 */
using UnityEngine;

public class BarriersSmallPool : GameplayElementPool
{
    public float barrierSpeed;
    public Transform srcPosition;
    
    private BarrierSmall.BarrierSmallType nextBarrierSmallType;
    private float rightDisplacement;
    private float forwardDisplacement;

    protected override void SetSpecificFields(GameplayElement gameplayElement)
    {
        
    }

    public override void NextElement()
    {
        base.NextElement();

        BarrierSmall barrier = (BarrierSmall)lastAcquiredObject;
        barrier.SetBarrierValues(barrierSpeed);
        // Resetting to the source position first stops offsets from an earlier use of the same
        // instance from piling up.
        barrier.transform.localPosition = srcPosition.localPosition;
        Vector3 destinyPos = barrier.transform.localPosition;
        // The barrier's world right and forward vectors are added to its local position. Example:
        // with no rotation on the barrier or its parent, a rightDisplacement of 1.5 moves it 1.5
        // along x.
        destinyPos += barrier.transform.right * rightDisplacement;
        destinyPos += barrier.transform.forward * forwardDisplacement;
        barrier.transform.localPosition = destinyPos;
    }

    public void SetNextBarrierSmallValues(BarrierSmall.BarrierSmallType nextBarrierSmallType, float rightDisplacement, float forwardDisplacement)
    {
        this.nextBarrierSmallType = nextBarrierSmallType;
        this.rightDisplacement = rightDisplacement;
        this.forwardDisplacement = forwardDisplacement;
    }


    protected override PooleableObject GetFreeObject()
    {
        // Stays null when every instance of the requested type is active.
        PooleableObject pooledObject = null;
        for (int i = 0; i < pooledObjects.Length; i++)
        {
            BarrierSmall barrier = (BarrierSmall)pooledObjects[i];
            if (barrier.type == nextBarrierSmallType && !barrier.gameObject.activeSelf)
            {
                pooledObject = barrier;
                break;
            }
        }

        return pooledObject;
    }
}
