/*
 * Holds the match intro until the player taps, then plays the referee animation and starts
 * gameplay when that animation ends. Start hides gameplay elements, loops a fade on the tap prompt
 * and disables delta time. A tap calls StartGameplayTransition. Update then watches the animator,
 * and StartGameplay re-enables everything, deactivates this object and hands off to the game
 * controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class IntroGameplayController : MonoBehaviour
{
    private const string START_MATCH_TRIGGER = "START_MATCH";

    public Animator introGampelayAnimator;
    public Text lbTapToStart;

    public GameObject touchZone;

    FadeUILoop fadeTapToStart;

    /// <summary>
    /// Set by the tap, so Update only starts checking the animator state after the transition has
    /// begun.
    /// </summary>
    private bool startingGameplay;

    /// <summary>
    /// Hash of the referee state that must finish before gameplay starts; it is set when the
    /// transition begins.
    /// </summary>
    private int stateHash;

    public GameObject[] elementsToDisable;

    public GameController gameController;

    /// <summary>
    /// Delta time stays disabled from here until StartGameplay re-enables it.
    /// </summary>
    private void Start()
    {
        this.introGampelayAnimator.Rebind();
        this.fadeTapToStart = new FadeUILoop();
        this.fadeTapToStart.Init(0.4f, 0.7f, this.lbTapToStart);

        for (int i = 0; i < this.elementsToDisable.Length; i++)
        {
            this.elementsToDisable[i].gameObject.SetActive(false);
        }
        this.fadeTapToStart.SetLoop(true);

        Singleton<DeltaTimeController>.instance.DisableDeltaTime();
    }

    /// <summary>
    /// Hides the touch zone so the transition starts only once, stops the prompt loop and triggers
    /// the animator.
    /// </summary>
    public void StartGameplayTransition()
    {
        this.touchZone.gameObject.SetActive(false);
        this.fadeTapToStart.SetLoop(false);
        this.introGampelayAnimator.SetTrigger(START_MATCH_TRIGGER);

        this.startingGameplay = true;

        this.stateHash = Animator.StringToHash("ANIM_Referee_IntroB");
    }

    private void Update()
    {
        this.fadeTapToStart.UpdateFade(Time.deltaTime);

        if (this.startingGameplay)
        {
            // Only the referee state on layer 0 counts. A normalized time above 1 means it has
            // played through at least once.
            if (this.introGampelayAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash == this.stateHash)
            {
                // finished playing?
                if (this.introGampelayAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f)
                {
                    this.StartGameplay();
                }
            }
        }
    }

    /// <summary>
    /// Deactivating this object stops Update, so StartGameplay is not called again on later frames.
    /// </summary>
    public void StartGameplay()
    {
        for (int i = 0; i < this.elementsToDisable.Length; i++)
        {
            this.elementsToDisable[i].gameObject.SetActive(true);
        }

        Singleton<DeltaTimeController>.instance.EnableDeltaTime();

        this.gameObject.SetActive(false);

        this.gameController.StartGameplay();
    }
}
