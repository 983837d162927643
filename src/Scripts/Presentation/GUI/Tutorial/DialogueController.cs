/*
 * Steps through a Dialogue asset one entry per click and reports the end to the AnimatedAction
 * that started it. Init resets to the first entry, shows it through the speech bubble and
 * portraits, and enables the touch zone. Clicks advance only while the bubble waits for one. After
 * the last entry, everything is hidden and the action is finished.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DialogueController : MonoBehaviour, IPointerClickHandler
{
    private Dialogue dialogue;
    private AnimatedAction animatedAction;
    private int currentEntryDialogueIndex;

    public Graphic touchZone;
    public SpeechBubbleController speechBubbleController;
    public CharactersDialogueController charactersDialogueController;

    public string leftCharacterName;
    public Color leftCharacterNameColor;
    public string rightCharacterName;
    public Color rightCharacterNameColor;

    public void Init(Dialogue dialogue, AnimatedAction animatedAction)
    {
        this.dialogue = dialogue;
        this.animatedAction = animatedAction;
        // Init reads entries[0] immediately, so the dialogue needs at least one entry.
        currentEntryDialogueIndex = 0;

        speechBubbleController.Init();
        charactersDialogueController.Init();
        ShowCurrentEntry();

        touchZone.gameObject.SetActive(true);
    }

    private void ShowCurrentEntry()
    {
        string characterName = string.Empty;
        Color characterNameColor = Color.black;

        // LEFT takes the left speaker's name and colour; any other position gets the right
        // speaker's.
        if (dialogue.entries[currentEntryDialogueIndex].position == DialogueEntry.DialoguePosition.LEFT)
        {
            characterName = leftCharacterName;
            characterNameColor = leftCharacterNameColor;
        }
        else
        {
            characterName = rightCharacterName;
            characterNameColor = rightCharacterNameColor;
        }

        speechBubbleController.ShowDialogueEntry(dialogue.entries[currentEntryDialogueIndex],currentEntryDialogueIndex, characterName, characterNameColor);
        charactersDialogueController.ShowCharacters(dialogue.entries[currentEntryDialogueIndex], currentEntryDialogueIndex);
    }

    public void NextEntry()
    {
        // Only moves the index; the click handler decides whether to show the new entry or close
        // the dialogue.
        currentEntryDialogueIndex++;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks while the bubble is in any other state are ignored.
        if (speechBubbleController.state == SpeechBubbleController.State.WAITING_CLICK)
        {
            NextEntry();
            if (currentEntryDialogueIndex >= dialogue.entries.Length)
            {
                speechBubbleController.HideDialogue();
                charactersDialogueController.HideCharacters();
                touchZone.gameObject.SetActive(false);
                animatedAction.FinishAnimation();
            }
            else
            {
                ShowCurrentEntry();
            }
        }
    }
}
