/*
 * Drives one speech bubble. ShowDialogueEntry stores the entry and fires an animator trigger.
 * UpdateVisuals writes the localized text, the name colour, the arrow and the bubble style.
 * EntryShowed and HideDialogue move the state between SHOWING_ENTRY and WAITING_CLICK.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeechBubbleController : MonoBehaviour
{
    const string SHOW_TRIGGER = "SHOW";
    const string NEXT_DIALOGUE_TRIGGER = "NEXT_DIALOGUE";
    const string HIDE_TRIGGER = "HIDE";

    public Animator animator;
    public Text lbDialogueEntry;
    public Text lbCharacterName;

    public GameObject leftArrow;
    public GameObject rightArrow;

    public GameObject speakBubbleSpeech;
    public GameObject shoutBubbleSpeech;

    public enum State
    {
        SHOWING_ENTRY,
        WAITING_CLICK
    }

    /// <summary>
    /// Each show or hide call sets SHOWING_ENTRY, and only EntryShowed moves the state to
    /// WAITING_CLICK.
    /// </summary>
    public State state;

    private DialogueEntry dialogueEntry;
    private string characterName;
    private Color characterNameColor;

    public void Init()
    {
        // Rebind returns the animator to its default state, so the next SHOW trigger plays from
        // the beginning.
        animator.Rebind();
    }

    public void ShowDialogueEntry(DialogueEntry dialogueEntry, int index, string characterName, Color characterNameColor)
    {
        this.dialogueEntry      = dialogueEntry;
        this.characterName      = characterName;
        this.characterNameColor = characterNameColor;

        state = State.SHOWING_ENTRY;

        // The first entry (index 0) fires SHOW and fills the labels right away. Later entries only
        // fire NEXT_DIALOGUE, so the labels keep the previous text until UpdateVisuals is called
        // again.
        if(index == 0)
        {
            animator.SetTrigger(SHOW_TRIGGER);
            UpdateVisuals();
        }
        else
        {
            animator.SetTrigger(NEXT_DIALOGUE_TRIGGER);
        }
    }

    public void HideDialogue()
    {
        animator.SetTrigger(HIDE_TRIGGER);
        state = State.SHOWING_ENTRY;
    }

    public void UpdateVisuals()
    {
        lbDialogueEntry.text    = Singleton<LocalizationManager>.instance.GetLocalizedText(dialogueEntry.messageKey);
        lbCharacterName.text    = characterName;
        lbCharacterName.color   = characterNameColor;

        // Within each pair, at most one object is active, and a value that matches neither option
        // turns both off.
        leftArrow.SetActive(dialogueEntry.position == DialogueEntry.DialoguePosition.LEFT);
        rightArrow.SetActive(dialogueEntry.position == DialogueEntry.DialoguePosition.RIGHT);

        speakBubbleSpeech.SetActive(dialogueEntry.dialogueType == DialogueEntry.DialogueType.SPEAK);
        shoutBubbleSpeech.SetActive(dialogueEntry.dialogueType == DialogueEntry.DialogueType.SHOUT);
    }

    public void EntryShowed()
    {
        state = State.WAITING_CLICK;
    }

    public void SFX_Pop()
    {
        Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_OPEN_POPUP);
    }
}
