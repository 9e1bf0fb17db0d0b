namespace Prisarix.Common
{
    /// <summary>
    /// How an object is disposed: through IDisposable or through IAsyncDisposable.
    /// </summary>
    public enum DisposeType
    {
        Sync,
        Async
    }
}
