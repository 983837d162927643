/*
 * Fills a slider with currentExp / expForNextLevel, e.g. 30 of 120 gives 0.25.
 */
using UnityEngine;

public class ExpBarUI : MonoBehaviour
{
    public CustomSlider expSlider;

    public void Init()
    {
        expSlider.Init();
    }

    public void UpdateExp(float currentExp, float expForNextLevel)
    {
        float lerpValue = currentExp / expForNextLevel;
        expSlider.UpdateGUI(lerpValue);
    }
}
