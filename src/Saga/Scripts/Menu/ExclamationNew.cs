/*
 * Shows a "new" marker that pulses in and fades out once it has been seen for a set time. Show
 * activates it and calls Init, which arms the timer with Hide and starts the fade. The timer only
 * counts while the marker is flagged as viewed.
 */
using UnityEngine;

public class ExclamationNew : MonoBehaviour
{
    public FadeUI spIconFade;

    public RealTimeTimer fadeOutAfterTime;

    private bool viewed = false;

    public void Show()
    {
        this.gameObject.SetActive(true);
        this.Init();
    }

    public void Init()
    {
        this.viewed = false;
        // Re-registers Hide as the timer callback each time, so calling Init again restarts the
        // marker.
        this.fadeOutAfterTime.Init(Hide);
        this.spIconFade.PrepareToFade(1f, 0.5f, 1f, true);
    }

    public void Viewed()
    {
        this.viewed = true;
    }

    /// <summary>
    /// Fades out from whatever state the fade is in, clears the viewed flag and resets the timer so
    /// a later Viewed starts a fresh countdown.
    /// </summary>
    public void Hide()
    {
        this.spIconFade.HideFromCurrentState(0.5f);
        this.viewed = false;
        this.fadeOutAfterTime.ResetTimer();
    }

    private void Update()
    {
        float delta = Time.deltaTime;

        this.spIconFade.UpdateFade(delta);

        // The timer advances only after Viewed, so an unseen marker never fades out.
        if (this.viewed)
        {
            this.fadeOutAfterTime.Update(delta);
        }
    }
}
