/*
 * Runs the consent screen. After a short delay it plays an introductory dialogue and then shows
 * the COPPA popup, whose answers come back to Accept or Decline. Accepting records consent and
 * loads the tutorial tournament's gameplay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class COPPAController : MonoBehaviour 
{
    public Dialogue initialDialogue;
    public DialogueController dialogueController;
    public PopUp_Coppa popUpCoppa;

    public PlayerConfigModule playerConfig;

    private AnimatedActionDirector actionsDirector;

    void Start()
    {
        Init();
    }

    public void Init()
    {
       // Waits five frames before building the dialogue and the popup, while the audio switches at
       // once.
       StartCoroutine(ActionAfterFrames(5, _Init));
       Singleton<AudioController>.instance.GoToCOPPA();
    }

    private void _Init()
    {
        popUpCoppa.Init(this);

        List<AnimatedAction> animatedActionList = new List<AnimatedAction>();

        AnimatedAction animatedAction = new AnimatedActionDialogue(initialDialogue, dialogueController.Init, null, 0f);
        animatedActionList.Add(animatedAction);

        // When the single dialogue action finishes, the director calls ShowPopUpCoppa.
        actionsDirector = new AnimatedActionDirector(animatedActionList, ShowPopUpCoppa);

        actionsDirector.Init();
    }

    void Update()
    {
        // The director is null during the five-frame wait, so nothing is updated until _Init runs.
        if (actionsDirector != null)
        {
            actionsDirector.UpdateState(Time.deltaTime);
        }
    }

    IEnumerator ActionAfterFrames(int frames, System.Action action)
    {
        for (int i = 0; i < frames; i++)
        {
            yield return null;
        }
        action();
    }

    private void ShowPopUpCoppa()
    {
         popUpCoppa.gameObject.SetActive(true);
         popUpCoppa.Show();
    }

    public void Accept()
    {
        playerConfig.AcceptCOPPA();

        Singleton<DataManager>.instance.CheckCOPPAState();

        TournamentsDatabase tournamentsDatabase = Singleton<DataManager>.instance.tournamentsDatabase;
        tournamentsDatabase.SelectTutorialTournament();
        // The tutorial tournament is selected and its timeline index set to 0 before its
        // configuration path is read for loading.
        tournamentsDatabase.selectedTimelineIndex = 0;
        string configPath = tournamentsDatabase.selectedTournamnet.GetGameplayConfigurationPath();
        Singleton<SceneLoader>.instance.GoToGameFromCOPPA(configPath);
    }

    public void Decline()
    {
        Application.Quit();
    }
}
