public enum PoolType
{
    BARRIER,
    BARRIERS_SMALL,
    DEFENDERS,
    COINS,
    CHARGER_AREA
}
