/*
 * Dialogue asset that adds gameplay trigger data: a time, an energy value, and a type that chooses
 * between waiting for time, for energy, or for a clash or versus.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Neon Soccer/Tutorial/Entry Dialogue Gameplay")]
public class TutorialDialogueGameplay : Dialogue
{
    public enum GameplayDialogueType { WAIT_TIME, WAIT_FOR_ENERGY_EMPTY, WAIT_FOR_ENERGY_VALUE, WAIT_FOR_CLASH, WAIT_FOR_VERSUS };

    public float timeToShow;

    public float energyValue;

    public GameplayDialogueType dialogueType;
}
