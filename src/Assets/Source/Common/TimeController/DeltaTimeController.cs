/*
 * Publishes a gameplay delta time that equals Time.deltaTime while updating is switched on and is
 * zero otherwise, recomputed each frame in Update. EnableDeltaTime and DisableDeltaTime flip the
 * switch, remember the setting they replaced and raise a static event.
 */
using UnityEngine;

public class DeltaTimeController : Singleton<DeltaTimeController>
{
  public static event System.Action OnEnableGameplayDeltaTime;
  public static event System.Action OnDisableGameplayDeltaTime;

  public float gameplayDeltaTime;
  public bool updateGameplayDeltaTime;
  bool lastState;

  void Update()
  {
    if (this.updateGameplayDeltaTime) {
      this.gameplayDeltaTime = Time.deltaTime;
    }
    else {
      this.gameplayDeltaTime = 0;
    }
  }

  public void EnableDeltaTime()
  {
    this.lastState = this.updateGameplayDeltaTime;
    this.updateGameplayDeltaTime = true;

    if (DeltaTimeController.OnEnableGameplayDeltaTime != null) {
      DeltaTimeController.OnEnableGameplayDeltaTime();
    }
  }

  public void DisableDeltaTime()
  {
    this.lastState = this.updateGameplayDeltaTime;
    this.updateGameplayDeltaTime = false;

    if (DeltaTimeController.OnDisableGameplayDeltaTime != null) {
      DeltaTimeController.OnDisableGameplayDeltaTime();
    }
  }

  public void BackToLastState()
  {
    // Enable and Disable both store the current setting before switching, so two calls of this
    // method in a row land back on the setting you started from.
    if (this.lastState == true) {
      this.EnableDeltaTime();
    }
    else {
      this.DisableDeltaTime();
    }
  }
}
