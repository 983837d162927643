/*
 * Button that plays the click sound after the normal click handling, but only while the button is
 * active and interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CustomButton : Button
{
	public override void OnPointerClick(PointerEventData eventData)
	{
		base.OnPointerClick(eventData);
		if (IsActive() && IsInteractable())
			Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_BUTTON_CLICK, false);
	}
}
