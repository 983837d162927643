/*
 * Timeline event that hands its sequence of barrier types to the BarrierPool when started.
 * Construct defaults it to the BARRIER pool with a single ACROSS_BIG_CENTER entry.
 */
using UnityEngine;

public class BarrierTimelineEvent : TimelineEvent
{
	public Barrier.BarrierType[] barriersOrder;

	public override void Construct(string eventName)
	{
		base.Construct(eventName);
		poolType = PoolType.BARRIER;
		barriersOrder = new Barrier.BarrierType[1];
		barriersOrder[0] = Barrier.BarrierType.ACROSS_BIG_CENTER;
	}

	public override void StartEvent()
	{
		base.StartEvent();
		var barrierPool = (BarrierPool)objectPool;
		barrierPool.SetBarriersOrder(barriersOrder);
	}
}
