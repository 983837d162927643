/*
 * Step that blends a UI Graphic's colour from srcColor to dstColor over animationTime, shaped by
 * an animation curve. Skip jumps straight to the curve's end value.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimatedActionColorUI : AnimatedAction
{
    Color srcColor;
    Color dstColor;
    AnimationCurve animationCurve;
    float animationTime;
    float currentTimer;
    Graphic graphic;
    
    public AnimatedActionColorUI(Color srcColor, Color dstColor, AnimationCurve animationCurve, float animationTime, Graphic graphic, float waitTime) :

        base(waitTime, null, null)
    {
        this.srcColor = srcColor;
        this.dstColor = dstColor;
        this.animationCurve = animationCurve;
        this.animationTime = animationTime;
        currentTimer = 0;
        this.graphic = graphic;
    }

    public override void UpdateState(float deltaTime)
    {
        base.UpdateState(deltaTime);
    }

    protected override void _UpdateState(float deltaTime)
    {
        // alpha is read before the timer advances, so the first frame uses curve(0). With
        // animationTime 1 and 0.5 s frames, alpha goes 0, 0.5, 1, and the step finishes on the
        // third frame.
        float alpha = currentTimer / animationTime;
        float lerpAlpha = animationCurve.Evaluate(alpha);
        currentTimer += deltaTime;

        Color color = Color.Lerp(srcColor, dstColor, lerpAlpha);

        graphic.color = color;
   
        if (alpha >= 1.0f)
        {
            FinishAnimation();
        }

    }

    public override void Skip()
    {
        currentTimer = animationTime;
        graphic.color = Color.Lerp(srcColor, dstColor, animationCurve.Evaluate(1));
        FinishAnimation();
    }
}
