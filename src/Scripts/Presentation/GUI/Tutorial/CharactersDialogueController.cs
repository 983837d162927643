/*
 * Shows the two dialogue portraits. Sprites change with every entry, while the SHOW trigger fires
 * only for index 0 or below, so the characters animate in once per dialogue after Init rebinds the
 * animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharactersDialogueController : MonoBehaviour
{
    private const string SHOW_TRIGGER = "SHOW";
    private const string HIDE_TRIGGER = "HIDE";

    public Image leftCharacter;
    public Image rightCharacter;
    public Animator animator;

    public void Init()
    {
        animator.Rebind();
    }

    public void ShowCharacters(DialogueEntry dialogueEntry, int index)
    {
        leftCharacter.sprite = dialogueEntry.spLeftCharacter;
        rightCharacter.sprite = dialogueEntry.spRightCharacter;

        if (index <= 0)
        {
            animator.SetTrigger(SHOW_TRIGGER);
        }
    }

    public void HideCharacters()
    {
        animator.SetTrigger(HIDE_TRIGGER);
    }
}
