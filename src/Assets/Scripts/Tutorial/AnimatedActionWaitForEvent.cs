/// <summary>
/// Base for actions that finish on an external event. StartAnimation clears the flag and
/// subscribes, and FinishAnimation unsubscribes, so Skip also detaches the handler. The event only
/// sets a flag, and the finish happens on the next update.
/// </summary>
public abstract class AnimatedActionWaitForEvent : AnimatedAction
{
    private bool eventReceived;

    public AnimatedActionWaitForEvent(float waitTime, System.Action startAction, System.Action finishAction) :
        base(waitTime, startAction, finishAction)
    {
    }

    protected abstract void Listen(bool listen);

    protected void EventReceived()
    {
        eventReceived = true;
    }

    public override void StartAnimation()
    {
        eventReceived = false;
        Listen(true);
        base.StartAnimation();
    }

    public override void FinishAnimation()
    {
        Listen(false);
        base.FinishAnimation();
    }

    protected override void _UpdateState(float deltaTime)
    {
        if (eventReceived)
        {
            FinishAnimation();
        }
    }

    public override void Skip()
    {
        FinishAnimation();
    }
}
