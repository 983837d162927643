/*
 * An animator action that fills a sticker with its title key and content before the animation
 * plays.
 */
using UnityEngine;

public class AnimatedActionSticker : AnimatedActionAnimator
{
    StickerResult sticker;
    string stickerTitleKey;
    string stickerContent;

    public AnimatedActionSticker(StickerResult sticker, string stickerTitleKey, string stickerContent, Animator animator, string animationTrigger, string actionState, float waitTime, AudioFX.AudioFXType sfxType, float timeToSFX) :
        base(animator, animationTrigger, actionState, waitTime, sfxType, timeToSFX)
    {
        this.sticker = sticker;
        this.stickerTitleKey = stickerTitleKey;
        this.stickerContent = stickerContent;
    }

    public override void StartAnimation()
    {
        sticker.Init(stickerTitleKey, stickerContent);
        base.StartAnimation();
    }

    public override void Skip()
    {
        // Skip fills the sticker too, so the sticker shows the same content whether the animation
        // is played or skipped.
        sticker.Init(stickerTitleKey, stickerContent);
        base.Skip();
    }
}
