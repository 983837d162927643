/*
 * Cycles a clash ball between red and green on a timer, driving its sprite animation, a looping
 * audio effect and a set of extra objects. Init stores the ClashController, and OnEnable then
 * reads the ball config from it, so Init must run before the object is enabled. Each colour switch
 * is reported back through GreenBall or RedBall, which is what ClashController.IsGreenBall
 * returns.
 */
using UnityEngine;

public class BallBehaviourInClash : MonoBehaviour
{
    public StatesSpriteAnimation statesSpriteAnimation;
    /// <summary>
    /// Switched on while the ball is green and off while it is red.
    /// </summary>
    public GameObject[] greenBallElementsToDeactivate;
    
    private const string GREEN_STATE = "GREEN";
    private const string RED_STATE = "RED";
    
    /// <summary>
    /// Seconds spent in the current config entry; set back to zero at each switch.
    /// </summary>
    private float currentTime;
    private int currentBallConfigEntryIndex;
    
    private ClashController clashController;
    private BallClashConfig ballClashConfig;

    public void Init(ClashController clashController, BallClashConfig ballClashConfig)
    {
        this.clashController = clashController;
        this.ballClashConfig = ballClashConfig;
    }

    void OnEnable()
    {
        ballClashConfig = clashController.GetBallClashConfig();
        statesSpriteAnimation.Restart();
        currentBallConfigEntryIndex = 0;
        // Every enable starts red, whatever state the first config entry holds.
        EnableRedBall();
    }

    void Update()
    {
        // Each entry's timer is how long the ball stays on that entry before moving to the next.
        // Example: entries [RED 1.0, GREEN 0.5] start red; just past 1 s it moves to index 1 and
        // turns green, and 0.5 s later it wraps to 0 and turns red.
        if (currentTime > ballClashConfig.ballConfigEntries[currentBallConfigEntryIndex].timer)
        {
            currentBallConfigEntryIndex++;
            // Wrapping to the first entry after the last keeps the sequence looping for as long as
            // the object is enabled.
            currentBallConfigEntryIndex = currentBallConfigEntryIndex >= ballClashConfig.ballConfigEntries.Length ? 0 : currentBallConfigEntryIndex;

            ExecuteAction(ballClashConfig.ballConfigEntries[currentBallConfigEntryIndex].ballState);
            // Resetting to zero drops any time past the threshold, so each entry lasts its timer
            // plus up to one frame.
            currentTime = 0;
        }
        
        statesSpriteAnimation.UpdateAnimation(Time.deltaTime);
        currentTime += Time.deltaTime;
    }

    void ExecuteAction(BallClashConfig.BallState ballState)
    {
        if (ballState == BallClashConfig.BallState.GREEN)
        {
            EnableGreenBall();
        }else if (ballState == BallClashConfig.BallState.RED)
        {
            EnableRedBall();
        }
    }
    
    void EnableGreenBall()
    {
        Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_VERSUS_BALL_RAYS, false, true);
        statesSpriteAnimation.GoToStateOnCurrentFrame(GREEN_STATE);
        clashController.GreenBall();
        
        for (int i = 0; i < greenBallElementsToDeactivate.Length; i++)
        {
            greenBallElementsToDeactivate[i].gameObject.SetActive(true);
        }
    }
    
    void EnableRedBall()
    {
        Singleton<AudioController>.instance.StopFX(AudioFX.AudioFXType.FX_VERSUS_BALL_RAYS);
        statesSpriteAnimation.GoToStateOnCurrentFrame(RED_STATE);
        clashController.RedBall();
        
        for (int i = 0; i < greenBallElementsToDeactivate.Length; i++)
        {
            greenBallElementsToDeactivate[i].gameObject.SetActive(false);
        }
    }
}
