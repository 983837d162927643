/// <summary>
/// Declares an Init step, plus a flag and a query reporting initialization.
/// </summary>
public interface IManager
{
    bool initialized { get; set; }
    void Init();
    bool IsInitialized();
}
