/*
 * Timeline event that spawns a charger area: Construct sets defaults, and StartEvent passes its
 * size, side, offsets, area type and discharge squares to the charger area pool.
 */
using UnityEngine;

public class ChargerAreaTimelineEvent : TimelineEvent
{
    public ChargerArea.ChargerAreaSize chargerAreaSize;
    public ChargerArea.ChargerAreaPosition chargerAreaPosition;
    public ChargerArea.AreaType areaType;
    public ChargerArea.DischargeSquare[] dischargeSquares;
    public float rightDisplacement;
    public float forwardDisplacement;

    public override void Construct(string eventName)
    {
        base.Construct(eventName);
        poolType = PoolType.CHARGER_AREA;
        chargerAreaSize = ChargerArea.ChargerAreaSize.SMALL;
        chargerAreaPosition = ChargerArea.ChargerAreaPosition.RIGHT;
        // An empty array means a CUSTOM area with no squares listed stays all charge.
        dischargeSquares = new ChargerArea.DischargeSquare[0];
    }

    public override void StartEvent()
    {
        base.StartEvent();
        // objectPool must be a ChargerAreasPool, or the cast throws.
        ChargerAreasPool chargerAreaPool = (ChargerAreasPool)objectPool;
        chargerAreaPool.SetNextChargerAreaValues(chargerAreaPosition, chargerAreaSize, rightDisplacement, forwardDisplacement, areaType, dischargeSquares);
    }
}
