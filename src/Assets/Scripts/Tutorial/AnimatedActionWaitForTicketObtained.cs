/// <summary>
/// Waits for DailyRewardMachine's ticket-obtained event, which fires when the machine is clicked,
/// before the reward popup opens.
/// </summary>
public class AnimatedActionWaitForTicketObtained : AnimatedActionWaitForEvent
{
    public AnimatedActionWaitForTicketObtained(System.Action startAction, System.Action finishAction, float waitTime) :
        base(waitTime, startAction, finishAction)
    {
    }

    protected override void Listen(bool listen)
    {
        if (listen)
            DailyRewardMachine.OnTicketObtained += EventReceived;
        else
            DailyRewardMachine.OnTicketObtained -= EventReceived;
    }
}
