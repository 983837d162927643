/// <summary>
/// Waits for GameController's init-clash event. It has no wait time and passes its start and finish
/// callbacks to the base.
/// </summary>
public class AnimatedActionWaitForInitClash : AnimatedActionWaitForEvent
{
    public AnimatedActionWaitForInitClash(System.Action startAction, System.Action finishAction) :
        base(0f, startAction, finishAction)
    {
    }

    protected override void Listen(bool listen)
    {
        if (listen)
            GameController.OnInitClash += EventReceived;
        else
            GameController.OnInitClash -= EventReceived;
    }
}
