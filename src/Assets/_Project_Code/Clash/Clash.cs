/*
 * Asset pairing the player's role and the opponent's role with the cinematic sequence IDs for the
 * versus intro, the clash itself and its success and failure outcomes.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Neon Soccer/Clashes/Clash")]
public class Clash : ScriptableObject
{
    public SoccerPlayerType myType;
    public SoccerPlayerType enemyType;
    public string clashSequenceID;
    public string successSequenceID;
    public string failureSequenceID;
    public string versusSequenceID;

    public string GetSequenceID(bool success)
    {
        return success ? successSequenceID : failureSequenceID;
    }
}
