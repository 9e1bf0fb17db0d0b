namespace Eldeza.DataCacheControllers;

/// <summary>
/// Is told when the cache of <typeparamref name="TData"/> it depends on has been created, and
/// gets the access to that cache's entries.
/// </summary>
public interface IConcurrentDependentCacheCreatedListener<TData>
    where TData : class
{
    /// <summary>
    /// Called once the cache is created, with the access through which its entries are read or added.
    /// </summary>
    void OnCacheCreated(IConcurrentCacheAccess<TData> cacheAccess);
}
