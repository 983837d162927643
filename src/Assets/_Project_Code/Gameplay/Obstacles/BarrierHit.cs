/*
 * Passes trigger events on to its Barrier: anything entering reports a hit, and anything leaving
 * re-arms the barrier through ObstaclePassed.
 */
using UnityEngine;

public class BarrierHit : MonoBehaviour
{
    private Barrier barrier;

    public void Init(Barrier barrier)
    {
        this.barrier = barrier;
    }

    private void OnTriggerEnter(Collider other)
    {
        barrier.Hit();
    }

    private void OnTriggerExit(Collider other)
    {
        barrier.ObstaclePassed();
    }
}
