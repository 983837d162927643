/// <summary>
/// Implemented by resources that are notified when they have loaded.
/// </summary>
public interface IAsyncResource
{
    void ResourceLoaded();
}
