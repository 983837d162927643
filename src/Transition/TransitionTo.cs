/*
 * Moves this object's local position from src to dst over transitionTime seconds, advancing once
 * per frame in Update, then calls an optional callback. GoTo restarts the move and replaces any
 * transition in progress.
 */
using System;
using UnityEngine;

public class TransitionTo : MonoBehaviour
{
    private bool transitioning;
    private Vector3 dst;
    private Vector3 src;
    private float transitionTime;
    private float currentTimer;
    private Action transitionEndCallback;

    public void GoTo (Vector3 src, Vector3 dst, float transitionTime, Action transitionEndCallback)
    {
        this.dst = dst;
        this.src = src;
        this.transitionTime = transitionTime;

        transitioning = true;
        this.currentTimer = 0.0f;
        this.transitionEndCallback = transitionEndCallback;
    }

    private void Reset()
    {
        this.transitioning = false;
        this.currentTimer = 0.0f;
        this.transitionEndCallback = null;
    }

    private void Update()
    {
        if (this.transitioning)
        {
            this.UpdateTransition();
        }
    }

    private void UpdateTransition()
    {
        currentTimer += Time.deltaTime;

        // Example: with transitionTime 0.5 and 0.25 s elapsed, t is 0.5, halfway. Vector3.Lerp
        // clamps t to 1, so overshoot lands exactly on dst; a zero transitionTime makes t infinite
        // after a frame with positive deltaTime and finishes at once.
        float t = currentTimer / this.transitionTime;

        Vector3 currentValue = Vector3.Lerp(this.src, this.dst, t);

        this.transform.localPosition = currentValue;

        // The test is strict, so the frame where t is exactly 1 does not end the transition.
        if (t > 1.0f)
        {
            // The callback is kept in a local because Reset clears the field; this also lets the
            // callback call GoTo without its new transition being cleared.
            Action transitionEndCallback = this.transitionEndCallback;
            Reset();
            if (transitionEndCallback != null)
            {
                transitionEndCallback.Invoke ();
            }
        }
    }
}
