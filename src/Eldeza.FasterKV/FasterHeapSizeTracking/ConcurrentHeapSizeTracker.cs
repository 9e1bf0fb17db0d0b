/*
 * Counts heap bytes used by cached objects with atomic updates and reports whether the count lies
 * outside a band around the limit.
 */
namespace Eldeza.FasterKV.FasterHeapSizeTracking;

internal sealed class ConcurrentHeapSizeTracker : IConcurrentHeapSizeTracker
{
    private readonly long _limit;
    private readonly long _epsilon;
    private long _usedSize;

    public ConcurrentHeapSizeTracker(long limit, long epsilon)
    {
        // The limit must be at least epsilon, so the lower bound limit - epsilon is never below
        // zero when the limit is non-negative.
        Guard.ThrowIf.Invariant.Failed(limit >= epsilon);

        _limit = limit;
        _epsilon = epsilon;
    }

    /// <summary>
    /// Interlocked.Read returns the full 64-bit value in one atomic read, even on 32-bit platforms.
    /// </summary>
    public long UsedSize => Interlocked.Read(in _usedSize);

    /// <summary>
    /// With limit 100 and epsilon 10, the tracker is over at 110 or more and below at 90 or less;
    /// from 91 to 109 neither is true.
    /// </summary>
    public bool IsOverLimitWithEpsilon => UsedSize >= (_limit + _epsilon);
    public bool IsBelowLimitWithEpsilon => UsedSize <= (_limit - _epsilon);

    // Interlocked.Add returns new value, so "negative" deltas are supported too
    public void Add(long size) => Interlocked.Add(ref _usedSize, size);
}
