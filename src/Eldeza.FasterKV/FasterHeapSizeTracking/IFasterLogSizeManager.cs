namespace Eldeza.FasterKV.FasterHeapSizeTracking;

/// <summary>
/// Keeps a FASTER log's pages in memory in step with the tracked heap size of its records.
/// </summary>
public interface IFasterLogSizeManager : IDisposable
{
    /// <summary>
    /// Adds the size in bytes of written (negative: removed) records and adjusts the pages.
    /// </summary>
    void AddTrackedSize(long sizeBytes);
}
