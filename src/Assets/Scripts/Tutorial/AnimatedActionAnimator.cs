/*
 * Tutorial step driven by a Unity Animator. Starting it fires the animation trigger, and it
 * finishes once layer 0 is in the named state and has played past its end. InitAction rebinds the
 * animator so each run starts from the default state, and Skip fires a SKIP trigger and finishes
 * at once. The three constructors differ only in whether they pass AnimatedAction a sound effect
 * or start and finish callbacks.
 */
using UnityEngine;

public class AnimatedActionAnimator : AnimatedAction
{
    // Animation parameters
    const string SKIP_TRIGGER = "SKIP";
    Animator animator;                                                                  // Animator to control the icon
    int animationTriggerHash;                                                           // Animation for the icon
    /// <summary>
    /// Hash of the state whose completion ends the step. Because it is compared with shortNameHash,
    /// it must be the state's short name, not a layer path.
    /// </summary>
    int actionStateHash;                                                                  // Animation if the icon is completed animation

    int skipTriggerHash;                                                                // Trigger for Skip

    public AnimatedActionAnimator(Animator animator, string animationTrigger, string actionState, float waitTime = 0f):
        base(waitTime, null, null)
    {
        this.animator           = animator;
        this.animationTriggerHash      = Animator.StringToHash(animationTrigger);
        this.actionStateHash = Animator.StringToHash(actionState);
        this.skipTriggerHash    = Animator.StringToHash(SKIP_TRIGGER);

        startAction             = null;
        finishAction            = null;

        
    }

    public AnimatedActionAnimator(Animator animator, string animationTrigger, string actionState, float waitTime, AudioFX.AudioFXType sfxType, float timeToSFX) :
    base(waitTime, sfxType, timeToSFX, null, null)
    {
        this.animator = animator;
        this.animationTriggerHash = Animator.StringToHash(animationTrigger);
        this.actionStateHash = Animator.StringToHash(actionState);
        this.skipTriggerHash = Animator.StringToHash(SKIP_TRIGGER);

        startAction = null;
        finishAction = null;
    }

    public AnimatedActionAnimator(Animator animator, string animationTrigger, string actionState, float waitTime, System.Action startAction, System.Action finishAction) :
        base(waitTime, startAction, finishAction)
    {
        this.animator = animator;
        this.animationTriggerHash = Animator.StringToHash(animationTrigger);
        this.actionStateHash = Animator.StringToHash(actionState);
        this.skipTriggerHash = Animator.StringToHash(SKIP_TRIGGER);

        this.startAction = startAction;
        this.finishAction = finishAction;
    }


    /// <summary>
    /// The base call switches to ANIMATING and runs startAction before the trigger is set.
    /// </summary>
    public override void StartAnimation()
    {
        base.StartAnimation();
        animator.SetTrigger(animationTriggerHash);
    }

    public override void InitAction()
    {
        base.InitAction();
        animator.Rebind();  // "Rebobinamos" la animación
    }

    /// <summary>
    /// On the starting frame the animator may not be in the target state yet; the hash check keeps
    /// the step running until it is.
    /// </summary>
    protected override void _UpdateState(float deltaTime)
    {
        // normalizedTime counts plays of the current state, so a value above 1 means it has played
        // through once. For example, a 2 s clip reaches 1.05 after 2.1 s.
        AnimatorStateInfo animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);

        // Al concluir la animación finalizamos la accion
        if (animatorStateInfo.shortNameHash == actionStateHash && animatorStateInfo.normalizedTime > 1)
        {
            FinishAnimation();
        }
    }

    /// <summary>
    /// Ends the step without the state check; how the animator reacts to the SKIP trigger depends
    /// on its controller.
    /// </summary>
    public override void Skip()
    {
        animator.SetTrigger(skipTriggerHash);
        FinishAnimation();
    }

   
}
