/*
 * Fades a UI element's alpha from one value to another over time. The owner must call UpdateFade
 * each frame, because this component has no Update of its own. Alpha is read and written through a
 * CanvasGroup when one is present, and through the Graphic otherwise. Subclasses such as
 * FadeSprite can override both accessors.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FadeUI : MonoBehaviour
{
    private float srcAlpha;
    private float dstAlpha;
    private float fadeTime;
    private float elapsedTime;
    private bool fading;
    private bool loop;
    private Action onFadeFinished;

    public void PrepareToFade(float srcAlpha, float dstAlpha, float fadeTime, bool loop, Action onFadeFinished = null)
    {
        this.srcAlpha = srcAlpha;
        this.dstAlpha = dstAlpha;
        this.fadeTime = fadeTime;
        this.loop = loop;
        this.onFadeFinished = onFadeFinished;
        elapsedTime = 0f;
        fading = true;
        // The start alpha is applied at once, so the element does not show its old alpha before
        // the first update.
        SetAlpha(srcAlpha);
    }

    /// <summary>
    /// Fades from whatever alpha the element has now up to 1.
    /// </summary>
    public void PrepareToFadeIn(float fadeTime, bool loop = false, Action onFadeFinished = null)
    {
        PrepareToFade(GetAlpha(), 1f, fadeTime, loop, onFadeFinished);
    }

    public void PrepareToFadeOut(float fadeTime, bool loop = false, Action onFadeFinished = null)
    {
        PrepareToFade(GetAlpha(), 0f, fadeTime, loop, onFadeFinished);
    }

    /// <summary>
    /// Fades out from the current alpha, with no loop and no finish callback.
    /// </summary>
    public void HideFromCurrentState(float fadeTime)
    {
        PrepareToFadeOut(fadeTime);
    }

    public void UpdateFade(float deltaTime)
    {
        if (!fading)
            return;

        elapsedTime += deltaTime;
        // A fadeTime of 0 or less jumps straight to the end. For example, fading from 0 to 1 over
        // 0.5 seconds gives alpha 0.5 after 0.25 seconds.
        float t = fadeTime > 0f ? Mathf.Clamp01(elapsedTime / fadeTime) : 1f;
        // The exact dstAlpha is written at the end rather than the Lerp result.
        SetAlpha(t < 1f ? Mathf.Lerp(srcAlpha, dstAlpha, t) : dstAlpha);
        if (t < 1f)
            return;

        // Looping swaps the ends and restarts, so the alpha ping-pongs forever, and onFadeFinished
        // never fires while looping.
        if (loop)
        {
            float alpha = srcAlpha;
            srcAlpha = dstAlpha;
            dstAlpha = alpha;
            elapsedTime = 0f;
        }
        else
        {
            fading = false;
            if (onFadeFinished != null)
                onFadeFinished();
        }
    }

    protected virtual float GetAlpha()
    {
        CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
        return canvasGroup != null ? canvasGroup.alpha : GetComponent<Graphic>().color.a;
    }

    protected virtual void SetAlpha(float alpha)
    {
        CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            canvasGroup.alpha = alpha;
            return;
        }

        Graphic graphic = GetComponent<Graphic>();
        Color color = graphic.color;
        color.a = alpha;
        graphic.color = color;
    }
}
