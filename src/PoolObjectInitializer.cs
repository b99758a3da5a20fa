/// <summary>
/// Pooled-object components implement this: ObjectPool calls Init on retrieval and Deinit on
/// creation and on release.
/// </summary>
public interface PoolObjectInitializer
{
    void Init();

    void Deinit();
}
