/*
 * Immutable diagnostic records for pipeline activity, each a readonly record struct that compares
 * by value over all of its fields.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Pipeline.Diagnostics;

/// <summary>
/// Holds two separate tick counts, OwnTicks and InclusiveTicks, next to the block's name, number
/// and input text.
/// </summary>
public readonly record struct PipelineLongBuild(
    string       BlockName,
    int          BlockNumber,
    string       Input,
    long         OwnTicks,
    long         InclusiveTicks
);

public readonly record struct PipelineRepositoryEventsReceived(
    long         Timestamp,
    int          CommitCount,
    int          EventCount
);

/// <summary>
/// Pairs a list of per-block build records with a separate list of long builds for one pipeline and
/// tact.
/// </summary>
public readonly record struct PipelineTactBuilds(
    int                          PipelineId,
    long                         TactId,
    ConstantList<PipelineBlockBuilds> Blocks,
    ConstantList<PipelineLongBuild>   LongestBuilds
);

public readonly record struct PipelineTactFinished(
    int                 PipelineId,
    long                TactId,
    PipelineTactOutcome Outcome,
    long                Timestamp,
    int                 RemainingTaskCount
);

/// <summary>
/// Carries seven stage timestamps and three counts; nothing in this record enforces any order among
/// the timestamps.
/// </summary>
public readonly record struct PipelineTactInvalidated(
    int  PipelineId,
    long TactId,
    long PreviousTactAwaitedTimestamp,
    long PausedTimestamp,
    long GraphTraversedTimestamp,
    long InvalidationWaveFinishedTimestamp,
    long InvalidationCheckedTimestamp,
    long BuildScheduledTimestamp,
    long ResumedTimestamp,
    int  InvalidationWaveBlockCount,
    int  CarriedOverTaskCount,
    int  AddedTaskCount
);
