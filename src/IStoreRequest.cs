/// <summary>
/// A store request that is run with Execute and released with Destroy.
/// </summary>
public interface IStoreRequest
{
    void Destroy();
    void Execute();
}
