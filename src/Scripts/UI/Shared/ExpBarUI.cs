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
        float lerpValue = (float)currentExp / (float)expForNextLevel;
        expSlider.UpdateGUI(lerpValue);
    }
}
