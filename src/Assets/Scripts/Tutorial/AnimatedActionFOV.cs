/*
 * Step that moves a camera's field of view from srcFOV to dstFOV over animationTime, shaped by
 * curve. Skip applies the curve's end value at once.
 */
using UnityEngine;

public class AnimatedActionFOV : AnimatedAction
{
    Camera camera;

    float srcFOV;
    float dstFOV;
    AnimationCurve curve;
    float animationTime;
    float currentTimer;

    public AnimatedActionFOV(Camera camera, float srcFOV, float dstFOV, AnimationCurve curve, float animationTime, float waitTime = 0f) :

        base(waitTime, null, null)
    {
        this.camera = camera;
        this.srcFOV = srcFOV;
        this.dstFOV = dstFOV;
        this.curve = curve;
        this.animationTime = animationTime;
        currentTimer = 0;
    }

    protected override void _UpdateState(float deltaTime)
    {
        // As in the colour step, alpha is taken before the timer moves. The first frame therefore
        // sets curve(0), and the step finishes on the frame alpha first reaches 1 or more.
        float alpha = currentTimer / animationTime;
        float lerpAlpha = curve.Evaluate(alpha);
        currentTimer += deltaTime;

        camera.fieldOfView = Mathf.Lerp(srcFOV, dstFOV, lerpAlpha);
        
        if (alpha >= 1.0f)
        {
            FinishAnimation();
        }
    }

    public override void Skip()
    {
        currentTimer = animationTime;

        float lerpAlpha = curve.Evaluate(1);
        camera.fieldOfView = Mathf.Lerp(srcFOV, dstFOV, lerpAlpha);

        FinishAnimation();
    }

}
