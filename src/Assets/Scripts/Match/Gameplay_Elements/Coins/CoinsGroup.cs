/*
 * A pooled group of coins that, each time it starts, reactivates every coin and starts each coin's
 * animation at a random point.
 */
using UnityEngine;

public class CoinsGroup : GameplayElement
{
    public enum CoinsGroupType
    {
        GROUP_01_RIGHT,
        /// <summary>
        /// Explicit values give GROUP_01_RIGHT 0, GROUP_02 to GROUP_06 1 to 5, GROUP_01_LEFT 6 and
        /// GROUP_LAMBDA 7 onward, so no two members share a number.
        /// </summary>
        GROUP_01_LEFT = 6,
        GROUP_02 = 1,
        GROUP_03,
        GROUP_04,
        GROUP_05,
        GROUP_06,
        GROUP_LAMBDA = 7,
        GROUP_FILLED_SQUARE,
        GROUP_DOUBLE_LINE,
        COINS_X1,
        COINS_X2,
        COINS_X3,
        COINS_X4,
        COINS_X8,
        COINS_SNAKE_01,
        COINS_SNAKE_02,
    }

    public Coin[] coins;
    public CoinsGroup.CoinsGroupType coinsGroupType;

    public void SetSpecificFields(MatchController matchController)
    {
        for (int i = 0; i < coins.Length; i++)
        {
            coins[i].SetSpecificFields(matchController);
        }
    }

    public override void StartObject()
    {
        base.StartObject();

        for (int i = 0; i < coins.Length; i++)
        {
            float startPoint = Random.Range(0f, 1f);
            coins[i].gameObject.SetActive(true);
            coins[i].StartAnimation(startPoint);
        }
    }
}
