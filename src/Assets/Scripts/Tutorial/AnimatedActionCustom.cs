/*
 * Step whose whole behaviour lives in two callbacks that receive the action itself. _UpdateState
 * and Skip do nothing, so the step stays ANIMATING until a callback or other holder calls
 * FinishAnimation, as the menu tutorial's start callbacks do immediately.
 */
using UnityEngine;

public class AnimatedActionCustom : AnimatedAction
{
    public delegate void AnimatedActionCustomCallback(AnimatedActionCustom animatedActionCustom);

    private AnimatedActionCustomCallback startAnimationAction;

    private AnimatedActionCustomCallback finishAnimationAction;

    public AnimatedActionCustom(AnimatedActionCustomCallback startAnimationAction, AnimatedActionCustomCallback finishAnimationAction, float waitTime) :
        base(waitTime, null, null)
    {
        this.startAnimationAction = startAnimationAction;
        this.finishAnimationAction = finishAnimationAction;
    }

    public override void Skip()
    {
        return;
    }

    protected override void _UpdateState(float deltaTime)
    {
        return;
    }

    public override void StartAnimation()
    {
        base.StartAnimation();

        if (startAnimationAction != null)
            startAnimationAction(this);
    }

    /// <summary>
    /// base.FinishAnimation marks the step FINISHED and runs finishAction before the custom finish
    /// callback.
    /// </summary>
    public override void FinishAnimation()
    {
        base.FinishAnimation();

        if (finishAnimationAction != null)
            finishAnimationAction(this);
    }
}
