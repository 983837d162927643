/*
 * Drives an energy meter drawn by a shader: currentEnergyValue, a 0–1 fraction, changes at
 * currentVelocity each frame and is written to the material's cut-off, and charging makes that
 * velocity negative so the meter refills. Setup must run first, since it picks the config, takes
 * the material and caches the shader property IDs that every other method writes through. During
 * clashes the meter either pulses a tint or plays a damage animation that PrepareDamage sets up
 * and ApplyDamage starts. Leaving the charging zone only takes effect after a short timer, and
 * EnterVersus freezes all per-frame work until EnterClash. Reaching zero reports EnergyEmpty to
 * the GameController.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyController : MonoBehaviour
{
    [HeaderAttribute("Other Values")]
    public SoccerPlayerController playerController;
    public ParticleSystem raysParticleSystem;

    private EnergyConfig energyConfig;
    private Material energyMaterial;
    /// <summary>
    /// Energy lost per second: positive drains, negative (set while charging) refills, and zero
    /// freezes the meter.
    /// </summary>
    private float currentVelocity;
    /// <summary>
    /// Fraction of full energy, pulled back into 0–1 by UpdateEnergyBar's clamp; it starts at 1.
    /// </summary>
    private float currentEnergyValue;
    private bool isCharging = false;
    private bool isDischarging = false;
    /// <summary>
    /// While true, Update returns at once and StartCharging and StartDischarging are ignored;
    /// EnterVersus sets it and EnterClash clears it.
    /// </summary>
    private bool isEnteringVersus = false;

    [Header("Tint Energy")]
    public Color srcLoseEnergyTintColor;
    public Color dstLoseEnergyTintColor;
    private int cutOffPropertyID;
    private int rotationAnglePropertyID;
    private int loseEnergyQuantityPropertyID;
    private int loseEnergyTopValueRefPropertyID;
    private int loseEnergyTintColorPropertyID;
    /// <summary>
    /// Seconds into the current half-second leg of the clash tint pulse.
    /// </summary>
    private float loseTintEnergyTimer = 0f;

    [Header("Lose Energy Animation")]
    public float loseEnergyTime;
    /// <summary>
    /// True while DecreaseEnergy is playing a damage animation.
    /// </summary>
    private bool isLosingEnergyFailedClick = false;
    /// <summary>
    /// Start and end values captured by PrepareDamage, which DecreaseEnergy interpolates between.
    /// </summary>
    private float srcLoseEnergyQuantity;
    private float srcEnergyTopValueRef;
    private float currentTimerLoseEnergyAnimation;
    private float srcEnergy;
    private float dstEnergy;

    /// <summary>
    /// Set by StopCharging; the stop only happens once leaveChargingZoneTimer passes 0.2 seconds.
    /// </summary>
    private bool leavingChargingZone = false;
    private float leaveChargingZoneTimer;

    [Header("Rotation")]
    public bool startRotation;
    public float maxRotationSpeed;
    public float accelRotation;
    private float currentRotationSpeed;
    private float currentAngle;

    [Header("GUI References")]
    public GameObject energyBall;
    public Image spBall;
    public GameObject energyGloves;
    public Image spGloves;
    public ClickFeedbackController clickFeedbackController;

    public void Setup(Tournament currentTournament, GameplayTimeline currentTimeline)
    {
        // The timeline's own energy config is used only when it sets overrideTournamentConfig;
        // otherwise the tournament's config is used.
        this.energyConfig = currentTimeline.overrideTournamentConfig ? currentTimeline.energyConfig : currentTournament.energyConfig;

        // Starts on the ball's material; UpdateEnergyMaterial switches to the gloves' material
        // whenever the ball is hidden.
        energyMaterial = spBall.material;

        // The IDs must be cached before ResetMaterialValues, which writes through them.
        cutOffPropertyID = Shader.PropertyToID("_CutOff");
        rotationAnglePropertyID = Shader.PropertyToID("_RotationAngle");
        loseEnergyTintColorPropertyID = Shader.PropertyToID("_LoseEnergyTintColor");
        loseEnergyQuantityPropertyID = Shader.PropertyToID("_LoseEnergyQuantity");
        loseEnergyTopValueRefPropertyID = Shader.PropertyToID("_LoseEnergyTopValueRef");

        ResetMaterialValues();

        currentVelocity = energyConfig.regularDecreaseVelocity;
        currentEnergyValue = 1;
    }

    private void OnMyTeamGoal()
    {
        ResetMaterialValues();
    }

    public void UpdateEnergyMaterial()
    {
        // Shader writes go to whichever of ball or gloves is showing, so this must run after any
        // visibility change.
        energyMaterial = this.energyBall.gameObject.activeSelf ? spBall.material : spGloves.material;
    }

    void Update()
    {
        if(isEnteringVersus)
        {
            return;
        }

        // The bar moves on the gameplay delta time from DeltaTimeController, while rotation and
        // the clash animations below use Time.deltaTime.
        float deltaTime = Singleton<DeltaTimeController>.instance.gameplayDeltaTime;

        // The bar keeps moving in every game state except ON_CLASH_RESULT.
        if(Singleton<GameController>.instance.gameState != GameController.GameState.ON_CLASH_RESULT)
        {
            UpdateEnergyBar(deltaTime);
        }

        if(Singleton<GameController>.instance.gameState == GameController.GameState.PLAYING)
        {
            // Rotation speed ramps up by accelRotation per second toward maxRotationSpeed while
            // startRotation is set, and ramps down to zero otherwise; e.g. accel 10 and max 30
            // reach full speed after 3 seconds. The angle sent to the shader is the one from
            // before this frame's step.
            if (startRotation)
            {
                energyMaterial.SetFloat(rotationAnglePropertyID, currentAngle);
                currentRotationSpeed += accelRotation * Time.deltaTime;
                currentRotationSpeed = Mathf.Clamp(currentRotationSpeed, 0f, maxRotationSpeed);
                currentAngle += currentRotationSpeed * Time.deltaTime;
            }
            else
            {
                energyMaterial.SetFloat(rotationAnglePropertyID, currentAngle);
                currentRotationSpeed -= accelRotation * Time.deltaTime;
                currentRotationSpeed = Mathf.Clamp(currentRotationSpeed, 0f, maxRotationSpeed);
                currentAngle += currentRotationSpeed * Time.deltaTime;
                currentAngle = Mathf.Clamp(currentAngle, 0f, float.MaxValue);
            }
        } 

        // In a clash, a pending damage hit plays its animation; otherwise the tint pulses.
        if(Singleton<GameController>.instance.gameState == GameController.GameState.ON_CLASH)
        {
            if(isLosingEnergyFailedClick)
            {
                DecreaseEnergy();
            }
            else
            {
                PaintLoseEnergy();
            }
        }

        // These run every frame outside versus, in any game state.
        CheckEnergyBar();
        CheckChargeZone();
    }

    private void CheckChargeZone()
    {
        if(leavingChargingZone)
        {
            leaveChargingZoneTimer += Time.deltaTime;

            // A StartCharging or StartDischarging call before this point clears
            // leavingChargingZone and cancels the stop; e.g. after StopCharging, frames at 0.1 s
            // and 0.25 s stop charging on the second frame.
            if(leaveChargingZoneTimer > 0.2f)
            {
                _StopCharging();
            }
        }
    }

    private void PaintLoseEnergy()
    {
        // t runs from 0 to 1 over half a second; it is taken before the timer advances, and
        // Color.Lerp clamps any overshoot.
        float t = loseTintEnergyTimer / 0.5f;

        Color desiredColor = Color.Lerp(srcLoseEnergyTintColor, dstLoseEnergyTintColor, t);
        
        energyMaterial.SetColor(loseEnergyTintColorPropertyID, desiredColor);

        loseTintEnergyTimer += Time.deltaTime;

        // At the end of each leg the two colours swap, so the tint ping-pongs every 0.5 s and
        // dstLoseEnergyTintColor depends on the current phase.
        if(t >= 1)
        {
            t = 0f;
            loseTintEnergyTimer = 0f;
            Color aux = srcLoseEnergyTintColor;
            srcLoseEnergyTintColor = dstLoseEnergyTintColor;
            dstLoseEnergyTintColor = aux;
        }
    }

    private void CheckEnergyBar()
    {
        // An empty meter is set back to 0.85 rather than to full before the GameController is
        // told.
        if (currentEnergyValue <= 0)
        {
            currentEnergyValue = 0.85f;
            energyMaterial.SetFloat(cutOffPropertyID, currentEnergyValue);
            Singleton<GameController>.instance.EnergyEmpty();
        }
    }

    private void UpdateEnergyBar(float deltaTime)
    {
        // Example: velocity 0.1 per second and deltaTime 0.5 remove 0.05; a negative velocity
        // while charging adds instead. The shader receives the value before it is clamped to 0–1.
        currentEnergyValue -= currentVelocity * deltaTime;
        energyMaterial.SetFloat(cutOffPropertyID, currentEnergyValue);

        currentEnergyValue = Mathf.Clamp(currentEnergyValue, 0f, 1f);
        
    }

    public void StartCharging()
    {
        if (isEnteringVersus)
        {
            return;
        }
        
        // Velocity, sound, particles and player state change only on the transition into charging;
        // repeated calls just keep leavingChargingZone cleared.
        if (!isCharging)
        {
            Singleton<AudioController>.instance.PlayChargeBall();
            currentVelocity = -energyConfig.chargingSpeed;
            startRotation = true;
            isCharging = true;
            isDischarging = false;
            playerController.StartCharging();
            raysParticleSystem.Play();
        }

        leavingChargingZone = false;
    }

    public void StartDischarging()
    {
        if (isEnteringVersus)
        {
            return;
        }

        // Velocity changes only on the transition into discharging, but the negative click
        // feedback fires on every call.
        if (!isDischarging)
        {
            currentVelocity = energyConfig.dischargingSpeed;
            startRotation = true;
            isDischarging = true;
            isCharging = false;
            playerController.StartDischarging();
        }
        clickFeedbackController.NegativeFeedback();

        leavingChargingZone = false;
    }

    public void StopCharging()
    {
        // Only arms the timer; CheckChargeZone calls _StopCharging once it passes 0.2 s.
        leavingChargingZone = true;
        leaveChargingZoneTimer = 0;
    }

    private void _StopCharging()
    {
        Singleton<AudioController>.instance.StopChargeBall();
        // Restores the normal drain and clears both modes; used by the delayed stop and by
        // EnterVersus.
        currentVelocity = energyConfig.regularDecreaseVelocity;
        startRotation = false;
        isCharging = false;
        isDischarging = false;
        leavingChargingZone = false;
        playerController.StopCharging();
        raysParticleSystem.Stop();
    }

    public void FailedClick()
    {
        // Not clamped here: UpdateEnergyBar clamps on its next run, and CheckEnergyBar treats
        // anything at or below zero as empty.
        currentEnergyValue -= energyConfig.failedClickAmount;
    }

    private void UpdateValues(bool energyGlovesActive, bool energyBallActive, float currentVelocity)
    {
        // The parameter shadows the field, hence the this qualifier.
        this.currentVelocity = currentVelocity;
        energyGloves.gameObject.SetActive(energyGlovesActive);
        energyBall.gameObject.SetActive(energyBallActive);
        // Picks the material again after the visibility change so shader writes reach the visible
        // sprite.
        UpdateEnergyMaterial();
    }

    public void EnterVersus()
    {
        currentVelocity = 0;
        isEnteringVersus = true;
        raysParticleSystem.Stop();
        // This runs after the zeroing above and sets currentVelocity back to
        // regularDecreaseVelocity; Update still does nothing while isEnteringVersus is set.
        _StopCharging();
    }

    public void EnterClash(Clash clash)
    {
        isEnteringVersus = false;
        // Goalkeepers get the gloves and strikers the ball, and velocity 0 stops the drain for the
        // clash; with any other type both are hidden and the gloves' material is picked.
        UpdateValues(clash.myType == SoccerPlayerType.GOALKEEPER, clash.myType == SoccerPlayerType.STRIKER, 0);
    }

    public void EndClash(Clash clash)
    {
        // Back to the ball with the regular drain and an untinted material; goalkeepers also get
        // the meter refilled to 1 through ResetMaterialValues.
        UpdateValues(false, true, energyConfig.regularDecreaseVelocity);
        energyMaterial.SetColor(loseEnergyTintColorPropertyID, Color.white);

        if(clash.myType == SoccerPlayerType.GOALKEEPER)
        {
            ResetMaterialValues();
        }
    }

    public void ColliderHit()
    {
        clickFeedbackController.NegativeFeedback();
        // Same path as FailedClick, but with hitEnergyAmount and negative click feedback.
        currentEnergyValue -= energyConfig.hitEnergyAmount;
    }

    private void DecreaseEnergy()
    {
        // t is read before the timer advances, so the first frame shows the start values, and
        // Mathf.Lerp clamps t, so the last frame lands exactly on the targets. Over loseEnergyTime
        // seconds the shader's top reference slides from srcEnergyTopValueRef to
        // srcLoseEnergyQuantity while energy falls from srcEnergy to dstEnergy.
        float t = currentTimerLoseEnergyAnimation / loseEnergyTime;
        currentTimerLoseEnergyAnimation += Time.deltaTime;

        //Go to up value if animation is not finished yet
        float currentEnergyTop = Mathf.Lerp(srcEnergyTopValueRef, srcLoseEnergyQuantity, t);

        energyMaterial.SetFloat(loseEnergyTopValueRefPropertyID, currentEnergyTop);
        currentEnergyValue = Mathf.Lerp(srcEnergy, dstEnergy, t);

        if(t >= 1) //If animation is finished, start decreasing energy quantity
        {
            // Prepares the next hit from the new energy level.
            isLosingEnergyFailedClick = false;
            currentTimerLoseEnergyAnimation = 0;
            PrepareDamage();
        }
        
    }

    /// <summary>
    /// Sets up one hit of failedClickAmount. Example: energy 0.8 and amount 0.1 give dstEnergy 0.7,
    /// top reference 1 − 0.8 = 0.2 and lose quantity 0.1 + 0.2 = 0.3, so DecreaseEnergy moves the
    /// top reference from 0.2 to 0.3 and energy from 0.8 to 0.7.
    /// </summary>
    public void PrepareDamage()
    {
        float addedFailedClickQuantity = energyConfig.failedClickAmount;
        float dstEnergyTarget = currentEnergyValue - addedFailedClickQuantity;
        dstEnergyTarget = Mathf.Clamp(dstEnergyTarget, 0f, 1f);
        
        energyMaterial.SetFloat(loseEnergyTopValueRefPropertyID, 1 - currentEnergyValue);
        float currentTopValueRef = energyMaterial.GetFloat(loseEnergyTopValueRefPropertyID);

        energyMaterial.SetFloat(loseEnergyQuantityPropertyID, addedFailedClickQuantity + currentTopValueRef);
        
        // Start values are read back from the material so they match what the shader holds.
        srcLoseEnergyQuantity = energyMaterial.GetFloat(loseEnergyQuantityPropertyID);
        srcEnergyTopValueRef = energyMaterial.GetFloat(loseEnergyTopValueRefPropertyID);
        
        srcEnergy = currentEnergyValue;
        dstEnergy = dstEnergyTarget;
    }

    public void ApplyDamage()
    {
        // A hit that arrives mid-animation first finishes the previous one at once, which also
        // prepares the new hit; otherwise the targets come from the last PrepareDamage call.
        if(isLosingEnergyFailedClick)
        {
            DecreaseEnergyInmediate();
        }

        isLosingEnergyFailedClick = true;
        currentTimerLoseEnergyAnimation =0f;
    }

    private void DecreaseEnergyInmediate()
    {
        // Jumps to the end state that DecreaseEnergy would have reached.
        energyMaterial.SetFloat(loseEnergyTopValueRefPropertyID, srcLoseEnergyQuantity);
        
        currentEnergyValue = dstEnergy;

        isLosingEnergyFailedClick = false;
        currentTimerLoseEnergyAnimation = 0;

        PrepareDamage();
    }

    public bool IsCharging()
    {
        return isCharging;
    }

    public bool IsDischarging()
    {
        return isDischarging;
    }

    public float GetEnergyValue()
    {
        return currentEnergyValue;
    }

    public void ResetMaterialValues()
    {
        // Clears the damage overlay and rotation and refills energy to 1; the tint uses
        // dstLoseEnergyTintColor, which the pulse may have swapped.
        energyMaterial.SetFloat(cutOffPropertyID, 1);
        energyMaterial.SetFloat(rotationAnglePropertyID, 0);
        energyMaterial.SetColor(loseEnergyTintColorPropertyID, dstLoseEnergyTintColor);
        energyMaterial.SetFloat(loseEnergyQuantityPropertyID, 0);
        energyMaterial.SetFloat(loseEnergyTopValueRefPropertyID, 0);

        currentEnergyValue = 1f;
    }
}
