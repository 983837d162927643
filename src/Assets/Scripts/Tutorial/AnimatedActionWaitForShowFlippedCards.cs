/// <summary>
/// Waits for PopUp_OpenPack's show-flipped-cards event, passing its wait time and callbacks to the
/// base.
/// </summary>
public class AnimatedActionWaitForShowFlippedCards : AnimatedActionWaitForEvent
{
    public AnimatedActionWaitForShowFlippedCards(System.Action startAction, System.Action finishAction, float waitTime) :
        base(waitTime, startAction, finishAction)
    {
    }

    protected override void Listen(bool listen)
    {
        if (listen)
            PopUp_OpenPack.OnShowFlippedCards += EventReceived;
        else
            PopUp_OpenPack.OnShowFlippedCards -= EventReceived;
    }
}
