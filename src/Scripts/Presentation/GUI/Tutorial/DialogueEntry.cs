/*
 * One dialogue line: its message key, both portrait sprites, which side speaks, and whether it is
 * spoken or shouted.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Neon Soccer/Tutorial/Dialogue Entry")]
public class DialogueEntry : ScriptableObject
{
    public enum DialoguePosition { LEFT, RIGHT}
    public enum DialogueType {SPEAK, SHOUT}

    public string messageKey;
    public Sprite spLeftCharacter;
    public Sprite spRightCharacter;
    public DialoguePosition position;
    public DialogueType dialogueType;
}
