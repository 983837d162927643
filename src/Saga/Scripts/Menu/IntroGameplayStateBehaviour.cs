/*
 * Raises a static event each time the animator enters a state this behaviour is attached to; the
 * event fires only when there are subscribers.
 */
using UnityEngine;

public class IntroGameplayStateBehaviour : StateMachineBehaviour
{
    public static event System.Action OnIntroGameplayFinished;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (OnIntroGameplayFinished != null)
            OnIntroGameplayFinished();
    }

}
