/*
 * Asset holding a dialogue's entries, shown in array order.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Neon Soccer/Tutorial/Dialogue")]
public class Dialogue : ScriptableObject
{
    public DialogueEntry[] entries;
}
