/// <summary>
/// Number of coins and spread radius for one reward burst.
/// </summary>
[System.Serializable]
public class CoinsRewardAnimationConfig
{
    public float burstRadius;
    public int numCoins;
}
