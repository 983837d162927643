/*
 * Single collectable coin in a group: touching any collider reports the pickup to the match
 * controller and hides the coin.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    /// <summary>
    /// Shared by all coins; -1 until a pool or the reward animation sets it.
    /// </summary>
    public static int stateHash = -1;
    public Animator coinAnimator;
    MatchController matchController;

    public void StartAnimation(float startPoint)
    {
        coinAnimator.Play(stateHash, 0, startPoint);
    }

    void OnTriggerEnter(Collider other)
    {
        matchController.CoinCollected();
        gameObject.SetActive(false);
    }

    public void SetSpecificFields(MatchController matchController)
    {
        this.matchController = matchController;
    }
}
