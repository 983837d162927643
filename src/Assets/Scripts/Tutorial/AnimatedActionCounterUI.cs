/*
 * Step that counts a Text label from one number to another through FX_AnimatedCounter. It writes
 * the value with numberFormat on every update and finishes once the counter stops animating.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimatedActionCounterUI : AnimatedAction
{
    FX_AnimatedCounter fxAnimatedCounter;

    Text lbCounter;
    string numberFormat;

    public AnimatedActionCounterUI(Text lbCounter, string numberFormat, float animationTime, float counterSrc, float counterDst, 
                                    System.Action animationFinishedAction, float waitTime, AudioFX.AudioFXType sfxType, float timeToSFX = 0f) :
        base(waitTime, sfxType, timeToSFX, null, null)
    {
        fxAnimatedCounter = new FX_AnimatedCounter();
        // The counter gets its duration, start and end values and callback here, but it only
        // starts when the step's StartAnimation runs after the wait.
        fxAnimatedCounter.Init(animationTime, counterSrc, counterDst, animationFinishedAction);

        this.lbCounter = lbCounter;
        this.numberFormat = numberFormat;
    }

    public override void StartAnimation()
    {
        base.StartAnimation();
        fxAnimatedCounter.StartAnimation();
    }

    protected override void _UpdateState(float deltaTime)
    {
        fxAnimatedCounter.UpdateState(deltaTime);
        lbCounter.text = fxAnimatedCounter.GetCurrentCounter().ToString(numberFormat);

        if(!fxAnimatedCounter.IsAnimating())
        {
            FinishAnimation();
        }
    }

    /// <summary>
    /// Skips the counter and writes its value once more before finishing, so the label shows what
    /// the counter reports after the skip.
    /// </summary>
    public override void Skip()
    {
        fxAnimatedCounter.Skip();
        lbCounter.text = fxAnimatedCounter.GetCurrentCounter().ToString(numberFormat);

        FinishAnimation();
    }
}
