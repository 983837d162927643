/*
 * Animates a numeric label: OnPurchaseFinished sets up a count from one value to another plus a
 * scale bump, and the owner must call _Update each frame to advance them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AnimatedCounterUI : MonoBehaviour
{
    private FX_AnimatedCounter animatedCounter;
    private FX_Scale animatedScale;

    public Text lbCounter;

    Action onAnimationFinished;

    void Awake()
    {
        animatedCounter = new FX_AnimatedCounter();
        animatedScale = new FX_Scale();
    }

    public void _Update(float deltaTime)
    {
        animatedCounter.UpdateState(deltaTime);
        animatedScale.Update(deltaTime);
        
        if(animatedCounter.IsAnimating())
        {
            UpdateGUI();
        }

        // When counting has ended but the bump is still running, the finish callback fires once,
        // the bump stops and the final value and scale are written.
        if(animatedScale.IsAnimating() && !animatedCounter.IsAnimating())
        {
            if(this.onAnimationFinished != null)
            {
                onAnimationFinished();
            }

            animatedScale.StopAnimation();
            UpdateGUI();
        }
    }

    void UpdateGUI()
    {
        lbCounter.text = animatedCounter.GetCurrentCounter().ToString();
        lbCounter.transform.localScale = animatedScale.GetCurrentScale();
    }

    public void StartAnimation()
    {
        animatedCounter.StartAnimation();
        animatedScale.StartAnimation();
    }

    public void OnPurchaseFinished(int previousCounter, int currentCounter, float counterAnimationTime, int visualUnits, float bumpTime, Action onAnimationFinished)
    {
        // Each call replaces the previous finish callback.
        this.onAnimationFinished = onAnimationFinished;
        animatedCounter.Init(counterAnimationTime, previousCounter, currentCounter, UpdateGUI);
        animatedCounter.StartAnimation();

        // The bump grows from the current scale to 1.25 times it over bumpTime, e.g. 1 to 1.25.
        Vector3 rtInitScale = lbCounter.transform.localScale;
        Vector3 rtFinalScale = rtInitScale * 1.25f;
        animatedScale.Init(bumpTime, rtInitScale, rtFinalScale);
        animatedScale.StartAnimation();
    }
}
