/*
 * Counts the work events of one pipeline block with Interlocked operations, so several tasks can
 * update one instance at once. Wave records and build frames are not kept here but passed to the
 * shared registry, tagged with this block's name and number. GetBlockWork takes a snapshot of all
 * the counts without locking, and orders its reads so that each part never exceeds its whole.
 */
using System.Threading;
using Eldeza.Pipeline.Diagnostics;

namespace Eldeza.Pipeline.Implementation.Diagnostics;

/// <summary>
/// Per-block work counters of one pipeline (spec Part 5).
/// </summary>
internal sealed class ConcurrentPipelineBlockWorkCounters
{
    private readonly ConcurrentPipelineWorkCountersRegistry _registry;

    /// <summary>
    /// Every need-to-build check, whether or not it led to a build.
    /// </summary>
    private long _needToBuildCheckCount;

    /// <summary>
    /// The part of the checks that found no build needed; it only grows after the check count has
    /// grown.
    /// </summary>
    private long _buildNotNeededCount;

    private long _buildCount;

    private long _unchangedBuildCount;

    private long _errorCount;

    public ConcurrentPipelineBlockWorkCounters(string blockName, int blockNumber, ConcurrentPipelineWorkCountersRegistry registry)
    {
        Guard.ThrowIf.Argument.IsNull(blockName, nameof(blockName));
        Guard.ThrowIf.Argument.IsNull(registry, nameof(registry));

        BlockName = blockName;
        BlockNumber = blockNumber;
        _registry = registry;
    }

    public string BlockName { get; }

    public int BlockNumber { get; }

    public void CountNeedToBuildCheck(bool isBuildNeeded)
    {
        Interlocked.Increment(ref _needToBuildCheckCount);
        if (!isBuildNeeded)
        {
            // This is incremented after the check count, which the read order in GetBlockWork
            // relies on.
            Interlocked.Increment(ref _buildNotNeededCount);
        }
    }

    public void CountBuild() => Interlocked.Increment(ref _buildCount);

    public void CountUnchangedBuild() => Interlocked.Increment(ref _unchangedBuildCount);

    public void CountError() => Interlocked.Increment(ref _errorCount);

    /// <summary>
    /// One completed invalidation wave: its traversal time and how many predecessors changed.
    /// </summary>
    public void CountWave(long elapsedTicks, int changedInputCount)
        => _registry.AddWave(new PipelineBlockWave(BlockName, BlockNumber, elapsedTicks, changedInputCount));

    /// <summary>
    /// The registry receives this instance, so the frame it returns is tied to this block.
    /// </summary>
    public PipelineBuildFrame EnterOutput() => _registry.EnterBuildFrame(this);

    public PipelineBlockWork GetBlockWork()
    {
        // Reading the part first keeps the snapshot consistent. If a not-needed check lands
        // between the reads, the result can be reused 4 and checks 5, but never reused 5 and
        // checks 4.
        var (reused, tasksProcessed) = ReadPartBeforeWhole(ref _buildNotNeededCount, ref _needToBuildCheckCount);
        // Unchanged builds and builds are counted by separate calls, so the order here helps only
        // if callers count the build before marking it unchanged.
        var (unchanged, built) = ReadPartBeforeWhole(ref _unchangedBuildCount, ref _buildCount);

        return new PipelineBlockWork(
            BlockName,
            BlockNumber,
            new PipelineWorkTotals(tasksProcessed, reused, built, unchanged, Interlocked.Read(ref _errorCount)));
    }

    /// <summary>Reads the sub count before its whole so the snapshot never reports more parts than wholes.</summary>
    private static (long part, long whole) ReadPartBeforeWhole(ref long part, ref long whole)
    {
        long partSnapshot = Interlocked.Read(ref part);
        long wholeSnapshot = Interlocked.Read(ref whole);
        return (partSnapshot, wholeSnapshot);
    }
}
