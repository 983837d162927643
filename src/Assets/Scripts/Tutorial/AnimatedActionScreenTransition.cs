/// <summary>
/// Waits until GUICamera reports a transition to the given screen. The handler is subscribed and
/// unsubscribed through the base's Listen calls, and transitions to any other screen are ignored.
/// </summary>
public class AnimatedActionScreenTransition : AnimatedActionWaitForEvent
{
    ScreenData.Screen screen;

    public AnimatedActionScreenTransition(ScreenData.Screen screen, System.Action startAction, System.Action finishAction, float waitTime) :
        base(waitTime, startAction, finishAction)
    {
        this.screen = screen;
    }

    protected override void Listen(bool listen)
    {
        if (listen)
            GUICamera.OnScreenTransition += OnScreenTransition;
        else
            GUICamera.OnScreenTransition -= OnScreenTransition;
    }

    private void OnScreenTransition(ScreenData.Screen currentScreen)
    {
        if (currentScreen == screen)
            EventReceived();
    }
}
