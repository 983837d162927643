/*
 * Pool of defenders whose versus threshold is the player's local z plus an offset, read once per
 * defender during Init.
 */
using UnityEngine;

public class DefendersPool : GameplayElementPool
{
    public float offsetPlayerThershold;
    public float offsetPlayerThreasholdToVersusAnimation;

    public GameController gameplayController;
    public SoccerPlayerType soccerPlayerType;
    protected override void SetSpecificFields(GameplayElement gameplayElement)
    {
        // Later player moves don't change thresholds already given out.
        float playerRelativeZPosition = playerController.transform.localPosition.z;
        float zThreshold = playerRelativeZPosition + offsetPlayerThreasholdToVersusAnimation;
        Defender defender = (Defender)gameplayElement;
        defender.SetSpecificFields(zThreshold, gameplayController, soccerPlayerType);
    }
}
