/*
 * Loads an asset from Resources asynchronously. When it finishes, it notifies the asset through
 * `IAsyncResource`.
 */
using UnityEngine;

public class AsyncProcessResource : AsyncProcess
{
    private string resourcePath;

    public AsyncProcessResource(string resourcePath, bool externalActivation, System.Action actionOnStart, System.Action actionOnFinished) : base(externalActivation, actionOnStart, actionOnFinished)
    {
        this.resourcePath = resourcePath;
    }

    public override void Run()
    {
        base.Run();

        asyncOperation = Resources.LoadAsync(resourcePath);
        asyncOperation.allowSceneActivation = true;
    }

    public override void Finish()
    {
        base.Finish();

        // The loaded asset must implement `IAsyncResource`, or the cast throws. If nothing is
        // found at the path, `asset` is null and the call on it throws.
        ResourceRequest resourceRequest = (ResourceRequest)asyncOperation;
        IAsyncResource asyncResource = (IAsyncResource)resourceRequest.asset;
        asyncResource.ResourceLoaded();
    }

}
