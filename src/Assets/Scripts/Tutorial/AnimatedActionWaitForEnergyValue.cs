/// <summary>
/// Finishes on the first update in which the energy controller's value reaches or exceeds the
/// target. For example, with a target of 1, a value of 0.9 keeps waiting.
/// </summary>
public class AnimatedActionWaitForEnergyValue : AnimatedAction
{
    float energyValue;
    EnergyController energyController;

    public AnimatedActionWaitForEnergyValue(float energyValue, EnergyController energyController) :
        base(0f, null, null)
    {
        this.energyValue = energyValue;
        this.energyController = energyController;
    }

    protected override void _UpdateState(float deltaTime)
    {
        if (energyController.GetEnergyValue() >= energyValue)
        {
            FinishAnimation();
        }
    }

    public override void Skip()
    {
        FinishAnimation();
    }
}
