namespace Eldeza.Pipeline.Diagnostics;

/// <summary>
///     Aggregate build stats for one pipeline block.
/// </summary>
public readonly record struct PipelineBlockBuilds(
    string BlockName,
    int BlockNumber,
    long BuildCount,
    long OwnTicks,
    long LockWaitTicks);
