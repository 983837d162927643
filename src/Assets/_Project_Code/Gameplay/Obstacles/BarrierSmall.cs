/*
 * A smaller barrier that reports every trigger entry to the player controller. The first frame its
 * local z falls below a threshold, it switches all its state animations to TURNING_ON, and it does
 * this only once. Its animations run on the gameplay delta time, and BarriersSmallPool picks
 * instances by type.
 */
using UnityEngine;

public class BarrierSmall : GameplayElement
{
    private const string TURNING_ON_STATE = "TURNING_ON";

    public enum BarrierSmallType
    {
        SMALL,
        MEDIUM,
        DOUBLE,
        DOUBLE_02
    }

    public BarrierSmallType type;
    public float zThreasholdToAction;
    /// <summary>
    /// ResetValues clears this, so a reused pooled instance turns on again.
    /// </summary>
    private bool actionExecuted;
    public StatesSpriteAnimation[] statesSpriteAnimation;
    
    private void OnTriggerEnter(Collider other)
    {
        // Every entry counts as a hit, because no flag limits repeats.
        Hit();
    }

    public void Hit()
    {
        playerController.BarrierHit();
    }

    public override void Init()
    {
        base.Init();
        for (int i = 0; i < statesSpriteAnimation.Length; i++)
        {
            statesSpriteAnimation[i].Init();
        }
    }

    public void SetBarrierValues(float speed)
    {
        movableObject.speed = speed;
    }

    public override void ResetValues()
    {
        base.ResetValues();
        actionExecuted = false;
    }

    /// <summary>
    /// Replaces the base animation step and drives every state animation with the gameplay delta
    /// time.
    /// </summary>
    public override void UpdateAnimation()
    {
        var deltaTime = Singleton<DeltaTimeController>.instance.gameplayDeltaTime;
        for (int i = 0; i < statesSpriteAnimation.Length; i++)
        {
            statesSpriteAnimation[i].UpdateAnimation(deltaTime);
        }
    }

    public override void Update()
    {
        base.Update();

        if (transform.localPosition.z < zThreasholdToAction && !actionExecuted)
        {
            for (int i = 0; i < statesSpriteAnimation.Length; i++)
            {
                statesSpriteAnimation[i].GoToState(TURNING_ON_STATE);   
            }

            actionExecuted = true;
        }
    }
}
