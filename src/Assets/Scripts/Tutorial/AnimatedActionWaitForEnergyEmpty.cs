/// <summary>
/// Waits for GameController to report energy empty. It has no wait time and passes its start and
/// finish callbacks to the base.
/// </summary>
public class AnimatedActionWaitForEnergyEmpty : AnimatedActionWaitForEvent
{
    public AnimatedActionWaitForEnergyEmpty(System.Action startAction, System.Action finishAction) :
        base(0f, startAction, finishAction)
    {
    }

    protected override void Listen(bool listen)
    {
        if (listen)
            GameController.OnEnergyEmpty += EventReceived;
        else
            GameController.OnEnergyEmpty -= EventReceived;
    }
}
