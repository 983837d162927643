/// <summary>
/// Finishes on its first update, so its only role is the base's wait time and callbacks.
/// </summary>
public class AnimatedActionWaitTime : AnimatedAction
{
    public AnimatedActionWaitTime(float waitTime, System.Action startAction, System.Action finishAction) :
        base(waitTime, startAction, finishAction)
    {
    }

    protected override void _UpdateState(float deltaTime)
    {
        FinishAnimation();
    }

    public override void Skip()
    {
        FinishAnimation();
    }
}
