/*
 * A grid of charge or discharge tiles, held as rows of slices, that moves with the other gameplay
 * elements. Once its world z drops below the threshold given to SetSpecificFields, a timer turns
 * on one row per tick. Slices pass trigger contacts back here, and these methods forward them to
 * the energy controller. Setup picks each slice's type, and ResetValues restarts the rows and the
 * timer whenever the area is reused.
 */
using UnityEngine;

public class ChargerArea : GameplayElement
{
    public enum ChargerAreaSize
    {
        SMALL,
        MEDIUM,
        LARGE,
        ZIGZAG_01,
        ZIGZAG_02,
        H_SMALL,
        FULL,
        X2,
        X2_HORIZONTAL,
        X4,
        H_MIX_SMALL,
        FULL_MIX_01,
        FULL_MIX_02,
        X5,
        CROSS,
        SNAKE_01,
        SNAKE_02,
    }

    public enum ChargerAreaPosition
    {
        LEFT,
        RIGHT,
        NONE,
    }

    public enum AreaType
    {
        CHARGE,
        DISCHARGE,
        NONE,
        CUSTOM,
    }

    [System.Serializable]
    public class DischargeSquare
    {
        public int x;
        public int y;

        public DischargeSquare(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public ChargerArea.ChargerAreaSize size;
    float zThreasholdToAction;
    public RealTimeTimer timeBetweenSliceActivation;
    /// <summary>
    /// Counts rows turned on, not single slices; it is also the index of the next row to enable.
    /// </summary>
    int numSlicesTurnedOn;

    public ChargerHorizontalLine[] chargerLines;

    [HideInInspector]
    public EnergyController energyController;

    [Header("Editor References")]
    public GameObject P_chargerLinePrefab;
    public GameObject slicesParent;
    public float offset;
    public float numberOfSlices;

    public Sprite spSlice;

    public override void ResetValues()
    {
        base.ResetValues();
        numSlicesTurnedOn = 0;
        timeBetweenSliceActivation.ResetTimer();

        for (int i = 0; i < chargerLines.Length; i++)
        {
            chargerLines[i].ResetValues();
        }
    }

    public void SetSpecificFields(EnergyController energyController, float zThreasholdToAction)
    {
        this.energyController = energyController;
        this.zThreasholdToAction = zThreasholdToAction;

        // Each slice gets this area so it can report trigger contacts back to it.
        for (int i = 0; i < chargerLines.Length; i++)
        {
            chargerLines[i].Init(this);
        }

        // EnableSlice becomes the timer's callback, so each timer tick turns on one more row.
        timeBetweenSliceActivation.Init(EnableSlice);
    }

    public void StartCharging()
    {
        energyController.StartCharging();
    }
    public void StartDischarging()
    {
        energyController.StartDischarging();
    }

    public void Setup(ChargerArea.AreaType areaType, DischargeSquare[] dischargeSquares)
    {
        for (int i = 0; i < chargerLines.Length; i++)
        {
            chargerLines[i].Setup(areaType);
        }

        // With CUSTOM, the loop above has made every slice CHARGE; the listed squares then switch
        // to DISCHARGE, x picking the row and y the slice in it, so (1, 2) switches
        // chargerLines[1].slices[2].
        if (areaType == ChargerArea.AreaType.CUSTOM)
        {
            for (int i = 0; i < dischargeSquares.Length; i++)
            {
                int x = dischargeSquares[i].x;
                int y = dischargeSquares[i].y;
                chargerLines[x].slices[y].Setup(ChargerArea.AreaType.DISCHARGE);
            }
        }
    }

    public void StopCharging()
    {
        energyController.StopCharging();
    }

    void EnableSlice()
    {
        chargerLines[numSlicesTurnedOn].Enable();
        numSlicesTurnedOn++;
        timeBetweenSliceActivation.ResetTimer();
    }

    public override void Update()
    {
        base.Update();
        float deltaTime = Singleton<DeltaTimeController>.instance.gameplayDeltaTime;

        // Compares world z, unlike the local z used by the base class; the count check stops the
        // timer once every row is on, which also keeps EnableSlice inside the array.
        if (transform.position.z < zThreasholdToAction && numSlicesTurnedOn < chargerLines.Length)
        {
            timeBetweenSliceActivation.Update(deltaTime);
        }

        for (int i = 0; i < chargerLines.Length; i++)
        {
            chargerLines[i].UpdateSlice(deltaTime);
        }
    }
}
