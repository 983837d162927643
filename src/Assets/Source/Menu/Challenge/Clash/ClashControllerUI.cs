/*
 * Drives a clash round's UI: Init puts the player into the clash and primes energy damage, and
 * CheckBallState turns the ball state into positive or negative click feedback. The follow-up
 * action, a successful clash or applied damage, runs only after ClickFeedbackController finishes
 * its fade.
 */
using UnityEngine;

public class ClashControllerUI : MonoBehaviour
{
  public ClashController clashController;
  public EnergyController energyController;
  public ClickFeedbackController clickFeedbackController;
  public SoccerPlayerController playerController;
  
  void OnEnable ()
  {
    GameController.OnEnergyEmpty += this.OnEnergyEmpty;
  }

  void OnDisable ()
  {
    GameController.OnEnergyEmpty -= this.OnEnergyEmpty;
  }

  void OnEnergyEmpty ()
  {
    
  }

  public void Init()
  {
    this.playerController.OnEnterClash();
    this.energyController.PrepareDamage();
  }

  public void CheckBallState ()
  {
    if (this.clashController.IsGreenBall())
    {

      Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_SUCCESSFULL_CLASH);
      this.clickFeedbackController.PositiveFeedback(this._SuccessfullClashCallback);
    }
    else
    {
      this.clickFeedbackController.NegativeFeedback(this._ApplyDamage);
    }
    
  }

  void _SuccessfullClashCallback ()
  {
    this.clashController.SuccessfulClash();
  }

  void _ApplyDamage ()
  {
    this.energyController.ApplyDamage();
  }
}
