/*
 * Applies FadeUI's fading to the SpriteRenderer's alpha instead of a CanvasGroup or Graphic.
 */
using UnityEngine;

public class FadeSprite : FadeUI
{
    protected override float GetAlpha()
    {
        return GetComponent<SpriteRenderer>().color.a;
    }

    protected override void SetAlpha(float alpha)
    {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        Color color = spriteRenderer.color;
        color.a = alpha;
        spriteRenderer.color = color;
    }
}
