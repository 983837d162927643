using UnityEngine;

public class AnimatedActionPosition : AnimatedAction
{
    Transform target;
    /// <summary>
    /// src and dst are local positions, and the target is moved between them by linear
    /// interpolation.
    /// </summary>
    Vector3 src;
    Vector3 dst;
    float animationTime;
    float currentTimer;

    public AnimatedActionPosition(Transform target, Vector3 src, Vector3 dst, float animationTime, float waitTime) :
        base(waitTime, null, null)
    {
        this.target = target;
        this.src = src;
        this.dst = dst;
        this.animationTime = animationTime;
        currentTimer = 0;
    }

    /// <summary>
    /// The progress fraction is clamped to [0, 1]. For example, with animationTime 0.5 and 0.2
    /// seconds elapsed, alpha is 0.4. If animationTime is 0, the division gives infinity, which
    /// clamps to 1 and finishes on the first update.
    /// </summary>
    protected override void _UpdateState(float deltaTime)
    {
        currentTimer += deltaTime;
        float alpha = Mathf.Clamp01(currentTimer / animationTime);

        target.localPosition = Vector3.Lerp(src, dst, alpha);

        if (alpha >= 1.0f)
        {
            FinishAnimation();
        }
    }

    /// <summary>
    /// Jumps straight to dst and finishes.
    /// </summary>
    public override void Skip()
    {
        currentTimer = animationTime;
        target.localPosition = dst;
        FinishAnimation();
    }
}
