/*
 * Wraps an Animator, forwarding triggers and storing one callback that StartCounterAnimation
 * invokes. Init replaces the stored callback, and a null callback turns StartCounterAnimation into
 * a no-op. Disable rebinds the animator to its default state.
 */
using System;
using UnityEngine;

public class PurchaseAnimator : MonoBehaviour
{
    public Animator animator;
    private Action actionOnStartCounterAnimation;

    public void Disable()
    {
        this.animator.Rebind();
    }

    public void Init(Action actionOnStartCounterAnimation)
    {
        this.actionOnStartCounterAnimation = actionOnStartCounterAnimation;
    }

    public void StartCounterAnimation()
    {
        if(this.actionOnStartCounterAnimation != null)
        {
            this.actionOnStartCounterAnimation.Invoke();
        }
       
    }

    public void SetTrigger(string state)
    {
        this.animator.SetTrigger(state);
    }
}
