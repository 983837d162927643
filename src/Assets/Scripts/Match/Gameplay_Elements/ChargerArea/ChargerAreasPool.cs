using UnityEngine;

/// <summary>
/// Picks an inactive area of the requested size. It then places the area from the values last
/// passed to SetNextChargerAreaValues.
/// </summary>
public class ChargerAreasPool : GameplayElementPool
{
    public EnergyController energyController;

    public Transform leftSrcPosition;
    public Transform rightSrcPosition;
    public float zThreasholdToAction;
    ChargerArea.ChargerAreaPosition nextChargerAreaPosition;
    ChargerArea.ChargerAreaSize nextChargerAreaSize;
    float rightDisplacement;
    float forwardDisplacement;
    ChargerArea.AreaType areaType;
    ChargerArea.DischargeSquare[] dischargeSquares;

    [Header("Editor")]
    public Sprite[] charging_turningOn;
    public Sprite[] charging_looped;
    public Sprite[] charging_approaching;
    public Sprite[] discharging_turningOn;
    public Sprite[] discharging_looped;
    public Sprite[] discharging_approaching;

    protected override void SetSpecificFields(GameplayElement gameplayElement)
    {
        ChargerArea chargerArea = (ChargerArea)gameplayElement;
        chargerArea.SetSpecificFields(energyController, zThreasholdToAction);
    }

    /// <summary>
    /// These values stay in place until the next call, so consecutive spawns without a new call
    /// reuse them.
    /// </summary>
    public void SetNextChargerAreaValues(ChargerArea.ChargerAreaPosition nextChargerAreaPosition, ChargerArea.ChargerAreaSize nextChargerAreaSize, 
        float rightDisplacement, float forwardDisplacement, ChargerArea.AreaType areaType, ChargerArea.DischargeSquare[] dischargeSquares)
    {
        this.nextChargerAreaPosition = nextChargerAreaPosition;
        this.nextChargerAreaSize = nextChargerAreaSize;
        this.rightDisplacement = rightDisplacement;
        this.forwardDisplacement = forwardDisplacement;
        this.areaType = areaType;
        this.dischargeSquares = dischargeSquares;
    }

    public override void NextElement()
    {
        // GameplayElementPool.NextElement has already reset, activated and started the element, so
        // the placement below overrides the reset position.
        base.NextElement();
        Transform chargerAreaTransformPosition = GetChagerAreaPosition();
        ChargerArea chargerArea = (ChargerArea)lastAcquiredObject;
        chargerArea.Setup(areaType, dischargeSquares);
        // LEFT and RIGHT snap to a source transform. NONE offsets from the spawn position along
        // the area's own axes. For example, with identity rotations, right 2 and forward 5 move
        // the area by (2, 0, 5).
        if (chargerAreaTransformPosition != null)
        {
            chargerArea.transform.localPosition = chargerAreaTransformPosition.localPosition;
        }
        else
        {
            Vector3 localPosition = chargerArea.transform.localPosition;
            localPosition += chargerArea.transform.right * rightDisplacement;
            localPosition += chargerArea.transform.forward * forwardDisplacement;

            chargerArea.transform.localPosition = localPosition;
        }
        
    }

    Transform GetChagerAreaPosition()
    {
        Transform srcPosition = null;
        // Only LEFT and RIGHT have a source. NONE returns null, which selects the displacement
        // branch.
        switch (nextChargerAreaPosition)
        {
            case ChargerArea.ChargerAreaPosition.LEFT:
                srcPosition = leftSrcPosition;
                break;
            case ChargerArea.ChargerAreaPosition.RIGHT:
                srcPosition = rightSrcPosition;
                break;
        }

        return srcPosition;
    }

    /// <summary>
    /// Returns the first inactive area of the requested size, or null when every area of that size
    /// is active.
    /// </summary>
    protected override PooleableObject GetFreeObject()
    {
        PooleableObject freeObject = null;
        for (int i = 0; i < pooledObjects.Length; i++)
        {
            ChargerArea chargerArea = (ChargerArea)pooledObjects[i];
            // activeSelf reads only this object's own flag and ignores its parents.
            if (chargerArea.size == nextChargerAreaSize && chargerArea.gameObject.activeSelf == false)
            {
                freeObject = chargerArea;
                break;
            }
        }

        return freeObject;
    }
}
