/*
 * Timeline event that spawns a coin group: StartEvent hands the chosen group type and offsets to
 * the coins pool, and the cast throws if objectPool is another pool type.
 */
using UnityEngine;

public class CoinsGroupTimelineEvent : TimelineEvent
{
    public CoinsGroup.CoinsGroupType coinsGroupType;
    public float rightDisplacement;
    public float forwardDisplacement;

    public override void Construct(string eventName)
    {
        base.Construct(eventName);

        this.poolType = PoolType.COINS;
        this.coinsGroupType = CoinsGroup.CoinsGroupType.GROUP_01_LEFT;
    }

    public override void StartEvent()
    {
        base.StartEvent();
        CoinsPool coinsPool = (CoinsPool)objectPool;
        coinsPool.SetNextCoinsGroupValues(coinsGroupType, rightDisplacement, forwardDisplacement);
    }
}
