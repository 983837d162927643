/*
 * Passes pass-zone trigger events on to its Barrier: entering reports a successful pass, and
 * leaving clears the barrier's hit and passed flags.
 */
using UnityEngine;

public class BarrierPassed : MonoBehaviour
{
    private Barrier barrier;
    
    public void Init(Barrier barrier)
    {
        this.barrier = barrier;
    }

    private void OnTriggerEnter(Collider other)
    {
        barrier.PassedSuccessful();
    }

    private void OnTriggerExit(Collider other)
    {
        barrier.ObstaclePassed();
    }
}
