/*
 * Loads a scene additively, using its enum value as the build index. It can hold back activation,
 * and it invokes a callback once loading reaches 0.9.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AsyncProcessLoadScene : AsyncProcess
{
    private SceneLoader.SceneName scene;
    private int sceneIndex;
    private bool allowSceneActivation;
    private System.Action actionOnSceneLoaded;
    private bool actionExecuted;

    public AsyncProcessLoadScene(SceneLoader.SceneName sceneName, bool allowSceneActivation, System.Action actionOnSceneLoaded, bool externalActivation, System.Action actionOnStart, System.Action actionOnFinished): base(externalActivation, actionOnStart, actionOnFinished)
    {
        this.scene = sceneName;
        // The enum value is used as the build index, so the enum order must match the scene order
        // in the build settings.
        this.sceneIndex = (int)sceneName;
        this.allowSceneActivation = allowSceneActivation;
        this.actionOnSceneLoaded = actionOnSceneLoaded;
        this.actionExecuted = false;
    }

    public override void Run()
    {
        base.Run();

        asyncOperation = SceneManager.LoadSceneAsync(sceneIndex, LoadSceneMode.Additive);
        asyncOperation.allowSceneActivation = allowSceneActivation;

        // The scene is recorded as loaded as soon as loading starts, not when the operation
        // completes.
        SceneLoader.instance.AddLoadedScene(scene);
    }

    public override void UpdateState()
    {
        base.UpdateState();

        float progress = GetProgress();

        // 0.9 is where Unity stops progress while activation is held back. `actionExecuted` makes
        // the callback fire only once even though this runs every frame.
        if (progress >= 0.9f && actionOnSceneLoaded != null && !actionExecuted)
        {
            actionOnSceneLoaded();
            actionExecuted = true;
        }
    }

    /// <summary>
    /// Releases held activation so the operation can reach `isDone`, which lets the base
    /// `UpdateState` call `Finish`.
    /// </summary>
    public void ActiveScene()
    {
        asyncOperation.allowSceneActivation = true;
    }

}
