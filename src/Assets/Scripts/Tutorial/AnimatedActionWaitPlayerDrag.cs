/// <summary>
/// Waits for the player to begin a drag. The drag controller is looked up through the
/// GameController singleton both when subscribing and when unsubscribing.
/// </summary>
public class AnimatedActionWaitPlayerDrag : AnimatedActionWaitForEvent
{
    public AnimatedActionWaitPlayerDrag(System.Action startAction, System.Action finishAction) :
        base(0f, startAction, finishAction)
    {
    }

    protected override void Listen(bool listen)
    {
        if (listen)
            Singleton<GameController>.instance.playerController.dragController.OnBeginDragEvent += EventReceived;
        else
            Singleton<GameController>.instance.playerController.dragController.OnBeginDragEvent -= EventReceived;
    }
}
