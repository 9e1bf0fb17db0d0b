namespace Eldeza.FasterKV.FasterHeapSizeTracking;

/// <summary>
/// Tracks the heap size used by the records of one or more FASTER logs against a limit widened
/// into a band by an epsilon.
/// </summary>
public interface IConcurrentHeapSizeTracker
{
    bool IsOverLimitWithEpsilon { get; }

    bool IsBelowLimitWithEpsilon { get; }

    /// <summary>
    /// Adds the size in bytes; a negative size subtracts.
    /// </summary>
    void Add(long size);
}
