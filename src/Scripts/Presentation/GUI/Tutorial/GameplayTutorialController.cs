/*
 * Drives the in-match tutorial as one fixed sequence of AnimatedActions, ticked in Update with the
 * gameplay delta time. It shows a hand after half a second and waits for a drag. It then
 * alternates dialogues with waits on game events: reaching a set energy value, energy running out,
 * and the start of a clash. Dialogue callbacks freeze play through Time.timeScale and
 * DeltaTimeController, and BackToGame restores both.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameplayTutorialController : MonoBehaviour
{
    private AnimatedActionDirector tutorialActionsDirector;

    public TutorialDialogueGameplay[] tutorialDialogueEntries;
    public DialogueController dialogueController;

    [Header("GUI References")]
    public Image spTutorialFade;
    public GameObject tutorialArrow;
    public Animator tutorialHand;

    private Transform trEnergyController;
    private EnergyController energyController;

    public void Init()
    {
        // Init must run before Update, which ticks the director built here.
        // tutorialDialogueEntries needs at least five elements.
        energyController = Singleton<GameController>.instance.energyController;
        trEnergyController = energyController.transform;

        List<AnimatedAction> actions = new List<AnimatedAction>();

        //1 - Mostrar mano marcando el arcoiris y esperar un poco
        AnimatedAction actionWaitSomeMoreTime = new AnimatedActionWaitTime(0.5f, null, ShowHand);
        actions.Add(actionWaitSomeMoreTime);

        //2 - Espera a que se juegue y mueva el arcoiris
        AnimatedAction actionHandMoving = new AnimatedActionWaitPlayerDrag(null, PlayerDragged);
        actions.Add(actionHandMoving);

        //3 - Mostrar texto 1 ("Energyy is key...")
        AnimatedAction actionFirstDialogue = new AnimatedActionDialogue(tutorialDialogueEntries[0], ShowDialogue, ShowEnergyArrow, tutorialDialogueEntries[0].timeToShow);
        actions.Add(actionFirstDialogue);


        //4 - Lanzar cuando se consiga tener suficiente energia (mostrar cartel de carta con texto 2)
        AnimatedAction actionCanPlay = new AnimatedActionWaitForEnergyValue(tutorialDialogueEntries[1].energyValue, energyController);
        actions.Add(actionCanPlay);

        AnimatedAction actionCanPlayDialogue = new AnimatedActionDialogue(tutorialDialogueEntries[1], ShowDialogue, BackToGame, tutorialDialogueEntries[1].timeToShow);
        actions.Add(actionCanPlayDialogue);

        //5 - Esperar a que se agote la energia
        AnimatedAction actionEnergyOutOfBounds = new AnimatedActionWaitForEnergyEmpty(null,HideEnergyArrow);
        actions.Add(actionEnergyOutOfBounds);

        //6 - Esperar a que el jugador toque la pelota
        AnimatedAction actionInitClashEvent = new AnimatedActionWaitForInitClash(null, null);
        actions.Add(actionInitClashEvent);

        AnimatedAction secondDialogueAction = new AnimatedActionDialogue(tutorialDialogueEntries[2], ShowDialogue, BackToGame, tutorialDialogueEntries[2].timeToShow);
        actions.Add(secondDialogueAction);

        //7 - Esperar a que se haga un clash y ganemos (texto 3, texto 4)
        AnimatedAction actionThirdDialogueAction = new AnimatedActionDialogue(tutorialDialogueEntries[3], ShowDialogue, BackToGame, tutorialDialogueEntries[3].timeToShow);
        actions.Add(actionThirdDialogueAction);
        AnimatedAction actionFourthDialogueAction = new AnimatedActionDialogue(tutorialDialogueEntries[4], ShowDialogue, BackToGame, tutorialDialogueEntries[4].timeToShow);
        actions.Add(actionFourthDialogueAction);

        // Built without a completion callback, so nothing runs after the fourth dialogue.
        tutorialActionsDirector = new AnimatedActionDirector(actions);
        tutorialActionsDirector.Init();
    }

    public void PlayerDragged()
    {
        DeltaTimeController.instance.EnableDeltaTime();

        spTutorialFade.gameObject.SetActive(false);
        this.tutorialHand.gameObject.SetActive(false);
        // Turning raycastTarget back on lets the fade block touches whenever ShowDialogue shows it
        // later.
        spTutorialFade.raycastTarget = true;
    }

    public void ShowHand()
    {
        DeltaTimeController.instance.DisableDeltaTime();
        // The drag controller is resumed so dragging works while the gameplay delta is disabled.
        Singleton<GameController>.instance.playerController.dragController.Resume();

        spTutorialFade.gameObject.SetActive(true);
        this.tutorialHand.gameObject.SetActive(true);
        // The fade is shown without catching raycasts so touches reach the drag input underneath.
        spTutorialFade.raycastTarget = false;
    }

    private void ShowDialogue(Dialogue dialogue, AnimatedAction action)
    {
        spTutorialFade.gameObject.SetActive(true);
        // Both Time.timeScale and the gameplay delta are stopped while a dialogue is open.
        // DialogueController later finishes the passed action.
        Time.timeScale = 0.0f;
        DeltaTimeController.instance.DisableDeltaTime();

        dialogueController.Init(dialogue, action);
    }

    public void BackToGame(Dialogue dialogue, AnimatedAction action)
    {
        spTutorialFade.gameObject.SetActive(false);
        Time.timeScale = 1.0f;
        DeltaTimeController.instance.BackToLastState();
    }

    private void ShowEnergyArrow(Dialogue dialogue, AnimatedAction action)
    {
        this.tutorialHand.gameObject.SetActive(false);
        this.tutorialArrow.gameObject.SetActive(true);
        // Moving the energy controller to the last sibling makes it draw after, and so above, its
        // UI siblings.
        trEnergyController.SetAsLastSibling();
        BackToGame(dialogue, action);
    }

    private void HideEnergyArrow()
    {
        this.tutorialArrow.gameObject.SetActive(false);
    }

    void Update()
    {
        // Uses gameplayDeltaTime rather than Time.deltaTime, so the sequence advances on
        // DeltaTimeController's clock.
        tutorialActionsDirector.UpdateState(DeltaTimeController.instance.gameplayDeltaTime);
    }
}
