/*
 * Unloads the scene whose build index equals the enum value. The base `UpdateState` finishes the
 * step once Unity reports the unload done.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AsyncProcessUnloadScene : AsyncProcess
{
    private int sceneIndex;

    public AsyncProcessUnloadScene(SceneLoader.SceneName sceneName, bool externalActivation, System.Action actionOnStart, System.Action actionOnFinished) : base(externalActivation, actionOnStart, actionOnFinished)
    {
        this.sceneIndex = (int)sceneName;
    }

    public override void Run()
    {
        base.Run();

        asyncOperation = SceneManager.UnloadSceneAsync(sceneIndex);
    }

}
