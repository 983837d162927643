/*
 * Fades a Text's alpha between two values over half a second per leg, starting from maxAlpha
 * toward minAlpha. Nothing moves until SetLoop(true). Each finished leg swaps the endpoints so the
 * next leg goes back, and once looping is turned off, fading stops at the end of the current leg.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeUILoop
{
    private const float FADE_TIME = 0.5f;

    private float srcAlpha;
    private float dstAlpha;
    private float elapsedTime;
    private bool loop;
    private bool fading;
    private Text text;

    public void Init(float minAlpha, float maxAlpha, Text text)
    {
        this.srcAlpha = maxAlpha;
        this.dstAlpha = minAlpha;
        this.text = text;
        elapsedTime = 0f;
    }

    public void SetLoop(bool loop)
    {
        this.loop = loop;
        if (loop)
            fading = true;
    }

    public void UpdateFade(float deltaTime)
    {
        if (!fading)
            return;

        elapsedTime += deltaTime;
        float t = Mathf.Clamp01(elapsedTime / FADE_TIME);
        Color color = text.color;
        color.a = t < 1f ? Mathf.Lerp(srcAlpha, dstAlpha, t) : dstAlpha;
        text.color = color;
        if (t < 1f)
            return;

        float alpha = srcAlpha;
        srcAlpha = dstAlpha;
        dstAlpha = alpha;
        elapsedTime = 0f;
        fading = loop;
    }
}
