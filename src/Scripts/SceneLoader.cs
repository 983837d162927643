/*
 * Switches scenes behind a loading screen. LoadingScreenLoaded stores the screen that every later
 * change relies on, then routes to COPPA or the main menu. ChangeScene builds a fresh director
 * queue: unload the current scene unless it is PRE_START, load each non-null resource path, then
 * load the target scene. It shows the screen and starts the director only from the Show callback;
 * Update polls the director every frame, and SceneChanged hides the screen when it finishes.
 */
using UnityEngine;

public class SceneLoader : Singleton<SceneLoader>
{
    public enum SceneName
    {
        PRE_START = 0,
        GAME = 1,
        MAIN_MENU = 2,
        LOADING = 3,
        COPPA = 4
    }

    private const string CARDS_RESOURCE_PATH = "Cards/CardsResources";
    private const string TUTORIAL_MENU_RESOURCE_PATH = "Tutorial/TutorialMenuResource";
    private const string TUTORIAL_GAMEPLAY_RESOURCE_PATH = "Tutorial/TutorialGameplayResource";

    public PlayerConfigModule playerConfig;

    private AsyncProccesesDirector director;
    private Screen_Loading screenLoading;
    private SceneName currentScene = SceneName.PRE_START;

    public void LoadLoadingScene()
    {
        director = new AsyncProccesesDirector();
        director.InitValues(null);
        director.AddAsyncProcess(new AsyncProcessLoadScene(SceneName.LOADING, true, null, false, null, null));
        director.StartDirector();
    }

    public void LoadingScreenLoaded(Screen_Loading screenLoading)
    {
        this.screenLoading = screenLoading;

        // Before COPPA is accepted the COPPA scene comes first; otherwise the main menu loads,
        // with its tutorial resource only while the menu tutorial is not passed.
        if (playerConfig.coppaAccepted)
            GoToMainMenuFromGame(!playerConfig.menuTutorialPassed);
        else
            ChangeScene(SceneName.COPPA);
    }

    public void AddLoadedScene(SceneName scene)
    {
        // LOADING is never recorded, so the next ChangeScene unloads the last real scene rather
        // than the loading scene.
        if (scene != SceneName.LOADING)
            currentScene = scene;
    }

    public float GetNormalizedPercentage()
    {
        float progress = director.GetNormalizedProgress();
        // Clamps the director's progress to 0..1: a non-positive value gives 0, and 1.3 gives 1.
        return progress > 0f ? Mathf.Min(progress, 1f) : 0f;
    }

    public void GoToGameFromCOPPA(string gameplayConfigPath)
    {
        // Loads the gameplay tutorial resource regardless of gameTutorialPassed.
        ChangeScene(SceneName.GAME, gameplayConfigPath, TUTORIAL_GAMEPLAY_RESOURCE_PATH);
    }

    public void GoToGameFromMainMenu(string gameplayConfigPath)
    {
        ChangeScene(SceneName.GAME, gameplayConfigPath, playerConfig.gameTutorialPassed ? null : TUTORIAL_GAMEPLAY_RESOURCE_PATH);
    }

    public void GoToGameFromGame()
    {
        ChangeScene(SceneName.GAME);
    }

    public void GoToMainMenuFromGame(bool loadMenuTutorial)
    {
        ChangeScene(SceneName.MAIN_MENU, CARDS_RESOURCE_PATH, loadMenuTutorial ? TUTORIAL_MENU_RESOURCE_PATH : null);
    }

    private void ChangeScene(SceneName scene, params string[] resourcePaths)
    {
        director = new AsyncProccesesDirector();
        director.InitValues(SceneChanged);

        if (currentScene != SceneName.PRE_START)
            director.AddAsyncProcess(new AsyncProcessUnloadScene(currentScene, false, null, null));
        for (int i = 0; i < resourcePaths.Length; i++)
        {
            // Null entries are skipped; callers pass null for a tutorial that isn't needed.
            if (resourcePaths[i] != null)
                director.AddAsyncProcess(new AsyncProcessResource(resourcePaths[i], false, null, null));
        }
        director.AddAsyncProcess(new AsyncProcessLoadScene(scene, true, null, false, null, null));

        Singleton<AudioController>.instance.GoToBetweenScenes();
        Singleton<Backbutton>.instance.Clear();
        screenLoading.Show(StartChange);
    }

    private void StartChange()
    {
        screenLoading.StartProgress();
        director.StartDirector();
    }

    private void SceneChanged()
    {
        screenLoading.StopProgress();
        screenLoading.HideLoadingScreen(null);
    }

    void Update()
    {
        if (director != null)
            director.UpdateState();
    }
}
