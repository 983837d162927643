using UnityEngine;
using UnityEngine.SceneManagement;

// The editor's part: the scenes of the build, by build index, and the prefabs the game loads or instantiates.
public static partial class Scenes
{
    public static void Register()
    {
        SceneManager.RegisterScene((int)SceneLoader.SceneName.PRE_START, "PreStart", BuildBoot);
        SceneManager.RegisterScene((int)SceneLoader.SceneName.LOADING, "Loading", BuildLoading);
        SceneManager.RegisterScene((int)SceneLoader.SceneName.COPPA, "COPPA", BuildCoppa);
        SceneManager.RegisterScene((int)SceneLoader.SceneName.MAIN_MENU, "MainMenu", BuildMainMenu);
        SceneManager.RegisterScene((int)SceneLoader.SceneName.GAME, "Game", BuildGame);
        RegisterGamePrefabs();
        RegisterMenuPrefabs();
    }
}
