/*
 * Defender that, the first time its local z falls below the threshold from its pool, asks the game
 * controller to play the versus animation between the striker and its own player type. ResetValues
 * clears the flag, so each reuse triggers it again.
 */
using UnityEngine;

public class Defender : GameplayElement
{
    float zThresholdToClashToVersusAnimation;

    GameController gameplayController;
    SoccerPlayerType soccerPlayerType;
    bool versusAnimationDisplayed;

    public void SetSpecificFields(float zThresholdToClashToVersusAnimation, GameController gameplayController, SoccerPlayerType soccerPlayerType)
    {
        this.zThresholdToClashToVersusAnimation = zThresholdToClashToVersusAnimation;
        this.gameplayController = gameplayController;
        this.soccerPlayerType = soccerPlayerType;
        this.versusAnimationDisplayed = false;
    }

    public override void ResetValues()
    {
        base.ResetValues();
        versusAnimationDisplayed = false;
    }

    public override void Update()
    {
        base.Update();

        if (transform.localPosition.z < zThresholdToClashToVersusAnimation && !versusAnimationDisplayed)
        {
            // The striker is always the first side.
            gameplayController.StartVersusAnimation(SoccerPlayerType.STRIKER, soccerPlayerType);
            versusAnimationDisplayed = true;
        }
    }
}
