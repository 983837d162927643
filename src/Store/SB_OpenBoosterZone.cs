/*
 * Raises a static event each time the animator enters the state this behaviour is attached to.
 */
using UnityEngine;

public class SB_OpenBoosterZone : StateMachineBehaviour
{
    public static event System.Action OnPurchaseBoosterAnimationFinished;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (OnPurchaseBoosterAnimationFinished != null)
            OnPurchaseBoosterAnimationFinished();
    }
}
