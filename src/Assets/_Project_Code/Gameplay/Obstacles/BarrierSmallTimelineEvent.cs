/// <summary>
/// Timeline event that, when started, tells the small-barrier pool which type to spawn next and how
/// far to shift it right and forward. Construct defaults it to the BARRIERS_SMALL pool and the
/// SMALL type.
/// </summary>
public class BarrierSmallTimelineEvent : TimelineEvent
{
	public BarrierSmall.BarrierSmallType barrierSmallType;
	public float rightDisplacement;
	public float forwardDisplacement;

	public override void StartEvent()
	{
		base.StartEvent();
		var barriersSmallPool = (BarriersSmallPool)objectPool;
		barriersSmallPool.SetNextBarrierSmallValues(barrierSmallType, rightDisplacement, forwardDisplacement);
	}

	public override void Construct(string eventName)
	{
		base.Construct(eventName);
		this.eventName = eventName;
		poolType = PoolType.BARRIERS_SMALL;
		barrierSmallType = BarrierSmall.BarrierSmallType.SMALL;
	}
}
