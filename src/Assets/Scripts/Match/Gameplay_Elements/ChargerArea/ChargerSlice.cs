/*
 * One tile of a charger area. Its type picks which of two sprite sets the approaching, turning-on
 * and looped animation states use, and trigger contacts tell the owning area to start charging,
 * start discharging or stop. The area must call Init before any trigger or update, because the
 * area reference is set there.
 */
using UnityEngine;

public class ChargerSlice : MonoBehaviour
{
    const string APPROACHING_STATE = "APPROACHING";
    const string TURNING_ON_STATE = "TURNING_ON";
    const string LOOPED_STATE = "LOOPED";

    public StatesSpriteAnimation statesSpriteAnimation;
    ChargerArea chargerArea;

    [HideInInspector]
    public Sprite[] charging_turningOn;
    [HideInInspector]
    public Sprite[] charging_looped;
    [HideInInspector]
    public Sprite[] charging_approaching;
    [HideInInspector]
    public Sprite[] discharging_turningOn;
    [HideInInspector]
    public Sprite[] discharging_looped;
    [HideInInspector]
    public Sprite[] discharging_approaching;

    public ChargerArea.AreaType sliceType;

    public void Init(ChargerArea chargerArea)
    {
        statesSpriteAnimation.Init();
        this.chargerArea = chargerArea;
    }

    public void Setup(ChargerArea.AreaType areaType)
    {
        // NONE leaves the current type in place and only reapplies its frames; CUSTOM maps to
        // CHARGE here, and ChargerArea then sets the discharge squares one by one.
        if (areaType != ChargerArea.AreaType.NONE)
        {
            sliceType = areaType == ChargerArea.AreaType.CUSTOM ? ChargerArea.AreaType.CHARGE : areaType;
        }

        switch (sliceType)
        {
            case ChargerArea.AreaType.CHARGE:
                ModifyStatesFrames(charging_turningOn, charging_looped, charging_approaching);
                break;
            case ChargerArea.AreaType.DISCHARGE:
                ModifyStatesFrames(discharging_turningOn, discharging_looped, discharging_approaching);
                break;
        }
    }

    void ModifyStatesFrames(Sprite[] turningOn, Sprite[] looped, Sprite[] approaching)
    {
        // States are matched by name; a state with any other name keeps its frames.
        for (int i = 0; i < statesSpriteAnimation.states.Length; i++)
        {
            if (statesSpriteAnimation.states[i].state == APPROACHING_STATE)
            {
                statesSpriteAnimation.states[i].frames = approaching;
            }
            else if (statesSpriteAnimation.states[i].state == TURNING_ON_STATE)
            {
                statesSpriteAnimation.states[i].frames = turningOn;
            }
            else if (statesSpriteAnimation.states[i].state == LOOPED_STATE)
            {
                statesSpriteAnimation.states[i].frames = looped;
            }
        }
    }

    public void UpdateSlice(float deltaTime)
    {
        statesSpriteAnimation.UpdateAnimation(deltaTime);
    }

    public void Enable()
    {
        // Called through the row when ChargerArea's timer enables that row.
        statesSpriteAnimation.GoToState(TURNING_ON_STATE);
    }

    void OnTriggerEnter(Collider other)
    {
        // A NONE slice starts nothing on entry.
        switch (sliceType)
        {
            case ChargerArea.AreaType.CHARGE:
                chargerArea.StartCharging();
                break;
            case ChargerArea.AreaType.DISCHARGE:
                chargerArea.StartDischarging();
                break;
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Exit stops charging for every slice type, NONE included.
        chargerArea.StopCharging();
    }

    public void ResetValues()
    {
        statesSpriteAnimation.Restart();
    }
}
