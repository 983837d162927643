/*
 * Shows or hides a screen by switching its CanvasGroup input at once and fading through an
 * optional FadeUI that Update advances. After a fade-in ends, the virtual ShowScreen hook runs for
 * subclasses; without a FadeUI it is not called.
 */
using UnityEngine;

public class CustomScreen : MonoBehaviour
{
  public CanvasGroup canvasGroup;
  public FadeUI fadeUI;

  public void EnableScreen (float fadeTime = 0.5f)
  {
    this.canvasGroup.blocksRaycasts = true;
    this.canvasGroup.interactable = true;
    
    if(this.fadeUI != null)
    {
      this.fadeUI.PrepareToFadeIn(fadeTime, false, this.ShowScreen);
    }
  }

  public void DisableScreen (float fadeTime = 0.5f)
  {
    this.canvasGroup.blocksRaycasts = false;
    this.canvasGroup.interactable = false;
    
    if(this.fadeUI != null)
    {
      this.fadeUI.PrepareToFadeOut(fadeTime, false, null);
    }
  }

  void Update ()
  {
    if(this.fadeUI != null)
    {
      this.fadeUI.UpdateFade(Time.deltaTime);
    }
  }
  
  public virtual void ShowScreen ()
  {
    
  }
}
