/*
 * Remembers recent invalidation traversals, keyed by the set of changed block indexes regardless
 * of their order. When the same set comes again, its per-block pending counts are copied back
 * instead of walking again. Entries live in a fixed ring: Add writes the next slot and wraps,
 * overwriting the oldest once capacity is reached. TryRestore compares a sorted copy of the
 * request with each stored key and copies the first match into the caller's span.
 */
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Pipeline.Implementation;

/// <summary>Single-threaded; assumes no duplicate indexes in <c>sortedChangedBlockIndexes</c>.</summary>
internal sealed class InvalidationTraversalCache
{
    private readonly Traversal?[] _traversals;
    private Int32 _nextTraversalIndex;

    /// <summary>Reused when sorting input indexes to compare against the cache.</summary>
    private Int32[] _sortedBlockIndexesBuffer = [];

    public InvalidationTraversalCache(Int32 capacity)
    {
        if (capacity <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(capacity), capacity, null);
        }

        _traversals = new Traversal[capacity];
    }

    public Boolean TryRestore(
        ReadOnlySpan<Int32> changedBlockIndexes,
        Span<Int32> pendingInvalidationCounts,
        out Int32 reachedBlockCount)
    {
        var sortedChangedBlockIndexes = SortIntoBuffer(changedBlockIndexes);

        foreach (var traversal in _traversals)
        {
            if (traversal is null || !sortedChangedBlockIndexes.SequenceEqual(traversal.SortedChangedBlockIndexes))
            {
                continue;
            }

            // The caller's span must be at least as long as the stored counts, otherwise CopyTo
            // throws.
            traversal.PendingInvalidationCounts.AsSpan().CopyTo(pendingInvalidationCounts);
            reachedBlockCount = traversal.ReachedBlockCount;
            return true;
        }

        reachedBlockCount = 0;
        return false;
    }

    public void Add(
        ReadOnlySpan<Int32> changedBlockIndexes,
        ReadOnlySpan<Int32> pendingInvalidationCounts,
        Int32 reachedBlockCount)
    {
        // The sorted indexes sit in the shared buffer, so ToArray copies them out before a later
        // sort overwrites them.
        _traversals[_nextTraversalIndex] = new Traversal(
            SortIntoBuffer(changedBlockIndexes).ToArray(),
            pendingInvalidationCounts.ToArray(),
            reachedBlockCount);

        // With capacity 3, slots fill as 0, 1, 2, and the fourth Add writes slot 0 again.
        _nextTraversalIndex = (_nextTraversalIndex + 1) % _traversals.Length;
    }

    private ReadOnlySpan<Int32> SortIntoBuffer(ReadOnlySpan<Int32> blockIndexes)
    {
        if (_sortedBlockIndexesBuffer.Length < blockIndexes.Length)
        {
            // The buffer only grows. It is replaced rather than resized because its old contents
            // are never reused.
            _sortedBlockIndexesBuffer = new Int32[blockIndexes.Length];
        }

        var blockIndexesCopy = _sortedBlockIndexesBuffer.AsSpan(start: 0, length: blockIndexes.Length);
        blockIndexes.CopyTo(blockIndexesCopy);
        blockIndexesCopy.Sort();
        return blockIndexesCopy;
    }

    /// <summary>
    /// Original blocks indexes in order.
    /// Block.Checksum depends on the order of processing blocks and double processing leads to incorrect Checksum.
    /// </summary>
    private sealed record Traversal(
        Int32[] SortedChangedBlockIndexes,
        Int32[] PendingInvalidationCounts,
        Int32 ReachedBlockCount);
}
