/*
 * Step that hands a Dialogue and itself to a start callback and then stays ANIMATING. _UpdateState
 * and Skip do nothing, so only a FinishAnimation call from whoever holds the action ends it.
 */
using UnityEngine;

public class AnimatedActionDialogue : AnimatedAction
{
    public delegate void AnimatedActionDialogueCallback(Dialogue dialogue, AnimatedActionDialogue animatedAction);

    private Dialogue dialogue;

    private AnimatedActionDialogueCallback startAnimationAction;

    private AnimatedActionDialogueCallback finishAnimationAction;

    public AnimatedActionDialogue(Dialogue dialogue, AnimatedActionDialogueCallback startAnimationAction, AnimatedActionDialogueCallback finishAnimationAction, float waitTime) :
        base(waitTime, null, null)
    {
        this.dialogue = dialogue;
        this.startAnimationAction = startAnimationAction;
        this.finishAnimationAction = finishAnimationAction;
    }

    public override void Skip()
    {
        return;
    }

    protected override void _UpdateState(float deltaTime)
    {
        return;
    }

    /// <summary>
    /// After the base call sets ANIMATING and runs startAction, the dialogue and this action go to
    /// the callback, such as dialogueController.Init in the menu tutorial.
    /// </summary>
    public override void StartAnimation()
    {
        base.StartAnimation();

        if (startAnimationAction != null)
            startAnimationAction(dialogue, this);
    }

    public override void FinishAnimation()
    {
        base.FinishAnimation();

        if (finishAnimationAction != null)
            finishAnimationAction(dialogue, this);
    }
}
