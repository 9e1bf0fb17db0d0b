namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Thread-local self-guard against cyclic cascade. Used to catch the
/// <c>DataCacheEntry.OnInnerEntryUpdate</c> subscription recursion.
/// </summary>
/// <remarks>
/// The guard breaks the cycle by suppressing a repeated invocation of the same
/// instance within a single thread.
/// </remarks>
internal static class DataCacheEntryReentryGuard
{
    /// <summary>
    /// One set per thread keeps cascades on different threads from blocking each other; an entry is
    /// suppressed only when it is already in progress on the same thread.
    /// </summary>
    [ThreadStatic]
    private static HashSet<object>? _inProgress;

    public static bool TryEnter(object entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        _inProgress ??= new HashSet<object>();
        // Returns false when the entry is already in the set, meaning this thread is already
        // updating it somewhere up the call stack.
        return _inProgress.Add(entry);
    }

    public static void Exit(object entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        _inProgress?.Remove(entry);
    }
}
