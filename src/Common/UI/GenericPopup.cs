/*
 * Base class for animated popups. Show rebinds the Animator and fires its SHOW trigger; Hide
 * disables input through the GraphicRaycaster, stores an optional callback and fires HIDE. While
 * closing, Update waits for the base layer to finish the hide state, then PopupClosed re-enables
 * input and runs the callback. Show and Hide play the same popup sound.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public abstract class GenericPopup : MonoBehaviour
{
	private const string SHOW_TRIGGER = "SHOW";
	private const string HIDE_TRIGGER = "HIDE";
	private const string HIDE_POPUP_STATE = "ANIM_HidePopup";

	public Animator animator;

	private System.Action closePopupCallback;

	private bool closing;
	private bool initialized;

	private int showTriggerHash;
	private int hideTriggerHash;
	private int hidePopupStateHash;

    public UnityEngine.UI.GraphicRaycaster graphicRaycaster;

	public void Init()
	{
		// Names are hashed once for the Animator calls; Show runs this itself when needed.
		showTriggerHash = Animator.StringToHash(SHOW_TRIGGER);
		hideTriggerHash = Animator.StringToHash(HIDE_TRIGGER);
		hidePopupStateHash = Animator.StringToHash(HIDE_POPUP_STATE);
		initialized = true;
	}

	public virtual void Show()
	{
		if (!initialized)
		{
			Init();
		}

		// Rebind returns the Animator to its default state, so the show animation starts fresh
		// even if an earlier one was mid-way.
		animator.Rebind();
		animator.SetTrigger(showTriggerHash);
        AudioController.instance.PlayFX(AudioFX.AudioFXType.FX_OPEN_POPUP, false);
	}

	public void Hide()
	{
		Hide(null);
	}
	
	public void Hide(System.Action closePopupCallback)
	{
        graphicRaycaster.enabled = false;
		// A later Hide replaces any earlier callback, so only the last one runs.
		this.closePopupCallback = closePopupCallback;
		animator.SetTrigger(hideTriggerHash);
		closing = true;
        AudioController.instance.PlayFX(AudioFX.AudioFXType.FX_OPEN_POPUP, false);
	}
	
	/// <summary>
	/// Subclasses that override Update must call this base version, or closing never completes and
	/// input stays disabled.
	/// </summary>
	protected virtual void Update()
	{
		if (closing)
		{
			// normalizedTime reaches 1 at the end of one pass, so completion is detected on the
			// first frame at or after the hide state's end.
			if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash == hidePopupStateHash &&
			    animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
			{
				closing = false;
				PopupClosed();
			}
		}
	}

    /// <summary>
    /// Public, so calling it directly re-enables input and runs the stored callback without waiting
    /// for the animation.
    /// </summary>
    public void PopupClosed()
    {
        graphicRaycaster.enabled = true;

        if (closePopupCallback != null)
        {
            closePopupCallback();
        }

    }
}
