/*
 * Animates an integer counter from a start value to an end value over a set time, driven by
 * UpdateState with frame deltas. Skip jumps to the end, whether it is reached through time or
 * called directly. It fires the finish callback at most once per Init or StartAnimation.
 */
using System;
using UnityEngine;

public class FX_AnimatedCounter
{
    private float animationTime;
    private float srcCounter;
    private float dstCounter;
    private float elapsedTime;
    private bool animating;
    private bool finished;
    private Action onAnimationFinished;

    public void Init(float animationTime, float srcCounter, float dstCounter, Action onAnimationFinished)
    {
        this.animationTime = animationTime;
        this.srcCounter = srcCounter;
        this.dstCounter = dstCounter;
        this.onAnimationFinished = onAnimationFinished;
        elapsedTime = 0f;
        animating = false;
        finished = false;
    }

    public void StartAnimation()
    {
        elapsedTime = 0f;
        animating = true;
        finished = false;
    }

    public void UpdateState(float deltaTime)
    {
        if (!animating)
            return;

        elapsedTime += deltaTime;
        if (elapsedTime >= animationTime)
            Skip();
    }

    public bool IsAnimating()
    {
        return animating;
    }

    public void Skip()
    {
        elapsedTime = animationTime;
        animating = false;
        if (finished)
            return;

        finished = true;
        if (onAnimationFinished != null)
            onAnimationFinished();
    }

    public int GetCurrentCounter()
    {
        if (finished || animationTime <= 0f)
            return (int)dstCounter;
        // Truncates rather than rounds: from 0 to 100 over 2 s, the value is 25 at 0.5 s and still
        // 25 at 0.51 s.
        return (int)Mathf.Lerp(srcCounter, dstCounter, elapsedTime / animationTime);
    }
}
