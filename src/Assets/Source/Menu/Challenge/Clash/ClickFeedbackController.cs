/*
 * Plays a success or failure fade and runs the caller's action once the fade ends. The showing
 * flag drops new requests while a fade runs, so their actions never run. Update advances both
 * fades each frame.
 */
using UnityEngine;

public class ClickFeedbackController : MonoBehaviour
{
  public FadeUI visualFailedClickFeedback;
  public FadeUI visualSuccessfulClickFeedback;
  private System.Action actionAfterFeedback;

  private bool showing;

  public void PositiveFeedback(System.Action actionAfterFeedback)
  {
    if (this.showing)
    {
      return;
    }

    this.actionAfterFeedback = actionAfterFeedback;
    this.visualSuccessfulClickFeedback.PrepareToFade(0.6f, 0f, 0.25f, false, this.FeedbackCompleted);
    this.showing = true;
  }

  public void NegativeFeedback(System.Action actionAfterFeedback = null)
  {
    if (this.showing)
    {
      return;
    }

    this.actionAfterFeedback = actionAfterFeedback;
    this.visualFailedClickFeedback.PrepareToFade(0.6f, 0f, 0.25f, false, this.FeedbackCompleted);
    this.showing = true;

    Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_FAILED_CLICK);
  }

  void FeedbackCompleted()
  {
    // Cleared before the action runs, so the action itself can start another feedback.
    this.showing = false;
    if (this.actionAfterFeedback != null)
    {
      this.actionAfterFeedback();
    }
  }

  void Update ()
  {
    this.visualFailedClickFeedback.UpdateFade(Time.deltaTime);
    this.visualSuccessfulClickFeedback.UpdateFade(Time.deltaTime);
  }
}
