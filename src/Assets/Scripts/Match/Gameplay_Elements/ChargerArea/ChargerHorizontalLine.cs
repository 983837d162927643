/*
 * One row of a charger area: each call is forwarded in turn to every slice in the row, so enabling
 * a row starts the turning-on animation of all its slices at once.
 */
using UnityEngine;

public class ChargerHorizontalLine : MonoBehaviour
{
    public ChargerSlice[] slices;

    [Header("Editor references")]
    public GameObject P_ChargerSlice;

    public void ResetValues()
    {
        for (int i = 0; i < slices.Length; i++)
        {
            slices[i].ResetValues();
        }
    }

    public void Init(ChargerArea chargerArea)
    {
        for (int i = 0; i < slices.Length; i++)
        {
            slices[i].Init(chargerArea);
        }
    }

    /// <summary>
    /// Every slice in the row gets the same type; ChargerArea changes single slices afterwards for
    /// CUSTOM areas.
    /// </summary>
    public void Setup(ChargerArea.AreaType areaType)
    {
        for (int i = 0; i < slices.Length; i++)
        {
            slices[i].Setup(areaType);
        }
    }

    public void Enable()
    {
        for (int i = 0; i < slices.Length; i++)
        {
            slices[i].Enable();
        }
    }

    public void UpdateSlice(float deltaTime)
    {
        for (int i = 0; i < slices.Length; i++)
        {
            slices[i].UpdateSlice(deltaTime);
        }
    }
}
