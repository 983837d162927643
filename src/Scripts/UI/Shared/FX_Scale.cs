/*
 * Produces a repeating bump: while animating, the scale goes from srcScale to dstScale at half of
 * bumpTime and back to srcScale at bumpTime. It returns srcScale once StopAnimation is called or
 * when bumpTime is not positive.
 */
using UnityEngine;

public class FX_Scale
{
    private float bumpTime;
    private Vector3 srcScale;
    private Vector3 dstScale;
    private float elapsedTime;
    private bool animating;

    public void Init(float bumpTime, Vector3 srcScale, Vector3 dstScale)
    {
        this.bumpTime = bumpTime;
        this.srcScale = srcScale;
        this.dstScale = dstScale;
        elapsedTime = 0f;
    }

    public void StartAnimation()
    {
        elapsedTime = 0f;
        animating = true;
    }

    public void StopAnimation()
    {
        animating = false;
    }

    public void Update(float deltaTime)
    {
        if (animating)
            elapsedTime += deltaTime;
    }

    public bool IsAnimating()
    {
        return animating;
    }

    public Vector3 GetCurrentScale()
    {
        if (!animating || bumpTime <= 0f)
            return srcScale;
        // With bumpTime 0.4, at 0.1 s the scale is halfway to dstScale.
        return Vector3.Lerp(srcScale, dstScale, Mathf.PingPong(2f * elapsedTime / bumpTime, 1f));
    }
}
