/// <summary>
/// Runs several animated actions in parallel as one action, which finishes once every child action
/// reports finished. InitAction initializes the base and then each child. Each update advances only
/// the children not yet finished. Skip skips the unfinished children and then finishes. The base is
/// given a zero wait time and no start or finish callbacks.
/// </summary>
public class AnimatedActionMultiple : AnimatedAction
{
    AnimatedAction[] actions;

    public AnimatedActionMultiple(params AnimatedAction[] actions) :
        base(0f, null, null)
    {
        this.actions = actions;
    }

    public override void InitAction()
    {
        base.InitAction();

        for (int i = 0; i < actions.Length; i++)
        {
            actions[i].InitAction();
        }
    }

    protected override void _UpdateState(float deltaTime)
    {
        bool allFinished = true;

        for (int i = 0; i < actions.Length; i++)
        {
            if (!actions[i].IsFinished())
            {
                actions[i].UpdateState(deltaTime);
                allFinished = allFinished && actions[i].IsFinished();
            }
        }

        if (allFinished)
        {
            FinishAnimation();
        }
    }

    public override void Skip()
    {
        for (int i = 0; i < actions.Length; i++)
        {
            if (!actions[i].IsFinished())
            {
                actions[i].Skip();
            }
        }

        FinishAnimation();
    }
}
