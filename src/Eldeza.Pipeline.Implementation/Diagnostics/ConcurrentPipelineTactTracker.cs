using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Eldeza.Pipeline.Diagnostics;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Pipeline.Implementation.Diagnostics;

/// <summary>
/// Measures the pipeline tacts of one pipeline (spec Part 4).
/// Notification methods are called from the controller task; <see cref="OnQueueDrained"/> is called from a worker task.
/// </summary>
internal sealed class ConcurrentPipelineTactTracker
{
    /// <summary>
    /// Tact phase timestamps are raw Stopwatch ticks and are passed on to the listener unconverted.
    /// </summary>
    private readonly IConcurrentPipelineDiagnosticsListener _listener;

    private readonly ConcurrentPipelineWorkCountersRegistry? _workCounters;

    private readonly int _pipelineId;

    private long _lastTactId;

    /// <summary>Tact in its Invalidating phase.</summary>
    private Tact? _invalidatingTact;

    /// <summary>Tact whose changed part is being built — read from a worker task draining the queue.</summary>
    private Tact? _buildingTact;

    private volatile bool _pipelineDisposing;

    public ConcurrentPipelineTactTracker(IConcurrentPipelineDiagnosticsListener listener, ConcurrentPipelineWorkCountersRegistry? workCounters)
    {
        Guard.ThrowIf.Argument.IsNull(listener, nameof(listener));

        _listener = listener;
        _workCounters = workCounters;
        // The registry is passed on even when it is null; the null-forgiving operator only
        // silences the compiler warning.
        _pipelineId = listener.RegisterPipeline(workCounters!);
    }

    /// <summary>The first tact of a pipeline is the initial build tact (spec Part 4 §5).</summary>
    public void OnInitialBuildStarted()
    {
        long timestamp = Stopwatch.GetTimestamp();
        // An initial tact has no previous tact to wait for, so its started and awaited moments are
        // the same timestamp.
        StartTact(PipelineTactKind.Initial, timestamp, timestamp, changedBlockCount: 0);
    }

    public void OnInvalidationStarted(long startedTimestamp, int changedBlockCount)
        => StartTact(PipelineTactKind.Invalidation, startedTimestamp, Stopwatch.GetTimestamp(), changedBlockCount);

    /// <summary>The interruption — Execution ends (spec Part 4 §6).</summary>
    public void OnPaused(int queuedTaskCount)
    {
        var tact = GetInvalidatingTact();
        tact.PausedTimestamp = Stopwatch.GetTimestamp();
        tact.CarriedOverTaskCount = queuedTaskCount;

        // Execution is the Building part of the previous tact — its end is that tact's Finished moment.
        Tact? building = TakeBuildingTact();
        if (building is not null)
        {
            // The previous tact's build is cut short at this tact's pause, and the tasks still
            // queued are reported as its remaining work.
            ReportFinished(building, PipelineTactOutcome.Superseded, tact.PausedTimestamp, queuedTaskCount);
        }
    }

    /// <summary>The dependent-block search of this tact ended (spec Part 5) — after the queue was paused.</summary>
    public void OnGraphTraversed() => GetInvalidatingTact().GraphTraversedTimestamp = Stopwatch.GetTimestamp();

    /// <summary>The changed-flag reset of this tact's invalidation wave ended (spec Part 5).</summary>
    public void OnInvalidationWaveFinished(int waveBlockCount)
    {
        var tact = GetInvalidatingTact();
        tact.InvalidationWaveFinishedTimestamp = Stopwatch.GetTimestamp();
        tact.InvalidationWaveBlockCount = waveBlockCount;

        // This tact's waves are complete, so the per-block wave records are taken now.
        tact.WaveBlocks = _workCounters?.TakeWave();
    }

    public void OnInvalidationChecked() => GetInvalidatingTact().InvalidationCheckedTimestamp = Stopwatch.GetTimestamp();

    public void OnBuildScheduled(int queuedTaskCount)
    {
        var tact = GetInvalidatingTact();
        tact.BuildScheduledTimestamp = Stopwatch.GetTimestamp();
        // Queued tasks include those carried over from the pause. For example, 12 queued with 5
        // carried over means 7 were added.
        tact.AddedTaskCount = queuedTaskCount - tact.CarriedOverTaskCount;
        tact.HasBuildTasks = queuedTaskCount > 0;

        if (tact.HasBuildTasks)
        {
            // Publishing with a volatile write lets a worker's OnQueueDrained see the tact once
            // its fields have been set.
            Volatile.Write(ref _buildingTact, tact);
        }
    }

    /// <summary>Execution re-runs for the scheduled tasks — the Invalidating part ends (spec Part 4 §12).</summary>
    public void OnResumed()
    {
        var tact = GetInvalidatingTact();
        // Clearing this first means any later controller notification for this tact fails the
        // guard in GetInvalidatingTact.
        _invalidatingTact = null;
        tact.ResumedTimestamp = Stopwatch.GetTimestamp();

        ReportInvalidated(tact);

        // The per-block invalidation wave records of this tact (spec Part 6.3).
        if (tact.WaveBlocks is { } waveBlocks)
        {
            _listener.OnTactWave(new PipelineTactWave(_pipelineId, tact.Id, waveBlocks));
        }

        if (!tact.HasBuildTasks)
        {
            // Nothing to build — the tact's Building part is empty and ends right at Resumed (spec Part 4 §6).
            ReportFinished(tact, PipelineTactOutcome.Empty, tact.ResumedTimestamp, remainingTaskCount: 0);
        }
        else if (tact.CompleteDrainHandshake())
        {
            // The queue may already have been drained before Invalidated was reported.
            ReportDrained(tact);
        }
    }

    /// <summary>The own queue ends with zero tasks pending (spec Part 4 §11) — called from a worker task.</summary>
    public void OnQueueDrained()
    {
        // Once disposing has started, a late drain must not report a tact that disposing is
        // already finishing as Disposed.
        if (_pipelineDisposing)
        {
            return;
        }

        // Take the tact so only the first worker reporting an empty queue completes its drain handshake.
        Tact? tact = TakeBuildingTact();
        if (tact is null)
        {
            // No tact is building a changed part.
            return;
        }

        tact.DrainedTimestamp = Stopwatch.GetTimestamp();
        if (tact.CompleteDrainHandshake())
        {
            ReportDrained(tact);
        }
    }

    /// <summary>The pipeline is disposed — the tact whose changed part is being built ends Disposed (spec Part 4 §13).</summary>
    public void OnPipelineDisposing(int queuedTaskCount)
    {
        _pipelineDisposing = true;

        // Taking the tact excludes a concurrent OnQueueDrained from finishing it as Drained.
        Tact? tact = TakeBuildingTact();
        if (tact is not null)
        {
            ReportFinished(tact, PipelineTactOutcome.Disposed, Stopwatch.GetTimestamp(), queuedTaskCount);
        }

        _listener.UnregisterPipeline(_pipelineId);
    }

    private void StartTact(PipelineTactKind kind, long startedTimestamp, long previousTactAwaitedTimestamp, int changedBlockCount)
    {
        // Tact ids start at 1 and are increased only on the controller task, so no interlocked
        // operation is needed.
        var tact = new Tact(++_lastTactId, previousTactAwaitedTimestamp);
        _invalidatingTact = tact;
        _listener.OnTactStarted(new PipelineTactStarted(_pipelineId, tact.Id, kind, startedTimestamp, changedBlockCount));
    }

    /// <summary>The Invalidating phase of the current tact — its timestamps are written by the controller task only.</summary>
    private Tact GetInvalidatingTact()
    {
        Tact? tact = _invalidatingTact;
        Guard.ThrowIf.Variable.IsNull(tact, nameof(_invalidatingTact));
        return tact;
    }

    /// <summary>
    /// The atomic exchange hands the building tact to exactly one of pause, drain or dispose, so
    /// each tact is finished only once.
    /// </summary>
    private Tact? TakeBuildingTact() => Interlocked.Exchange(ref _buildingTact, null);

    /// <remarks>A phase end that was not recorded falls back to the end of the phase before it.</remarks>
    private void ReportInvalidated(Tact tact)
    {
        // Each missing phase end falls back to the one before it. For example, with no traversal
        // or wave timestamps, both take the paused moment and those phases report zero length.
        long endOfWave = tact.GraphTraversedTimestamp ?? tact.PausedTimestamp;
        long endOfTraversal = tact.InvalidationWaveFinishedTimestamp ?? endOfWave;
        long endOfChangeCheck = tact.InvalidationCheckedTimestamp ?? endOfTraversal;
        long endOfScheduling = tact.BuildScheduledTimestamp ?? endOfChangeCheck;

        _listener.OnTactInvalidated(new PipelineTactInvalidated(
            _pipelineId,
            tact.Id,
            tact.PreviousTactAwaitedTimestamp,
            tact.PausedTimestamp,
            endOfWave,
            endOfTraversal,
            endOfChangeCheck,
            endOfScheduling,
            tact.ResumedTimestamp,
            tact.InvalidationWaveBlockCount,
            tact.CarriedOverTaskCount,
            tact.AddedTaskCount));
    }

    private void ReportDrained(Tact tact)
    {
        // Drain is detected on a worker task that can outrun the controller's Resumed report: the Building part
        // never starts before the Invalidating part ended (spec Part 4 §11.1), so clamp at Resumed.
        long endOfBuilding = Math.Max(tact.DrainedTimestamp, tact.ResumedTimestamp);
        ReportFinished(tact, PipelineTactOutcome.Drained, endOfBuilding, remainingTaskCount: 0);
    }

    private void ReportFinished(Tact tact, PipelineTactOutcome outcome, long timestamp, int remainingTaskCount)
    {
        // The per-block build records (spec Part 6) are reported right before TactFinished, when work counters exist.
        if (_workCounters is { } counters)
        {
            // TakeBuilds empties the registry, so each tact's build records are reported once,
            // under the tact that is finishing.
            var (blocks, longBuilds) = counters.TakeBuilds();
            _listener.OnTactBuilds(new PipelineTactBuilds(_pipelineId, tact.Id, blocks, longBuilds));
        }

        _listener.OnTactFinished(new PipelineTactFinished(_pipelineId, tact.Id, outcome, timestamp, remainingTaskCount));
    }

    private sealed class Tact
    {
        /// <summary>Invalidating and Building each complete the handshake — the tact close waits for both.</summary>
        private int _drainHandshakeParticipantsLeft = 2;

        public Tact(long id, long previousTactAwaitedTimestamp)
        {
            Id = id;
            PreviousTactAwaitedTimestamp = previousTactAwaitedTimestamp;
        }

        public long Id { get; }

        public long PreviousTactAwaitedTimestamp { get; }

        public long PausedTimestamp { get; set; }

        public long? GraphTraversedTimestamp { get; set; }

        public long? InvalidationWaveFinishedTimestamp { get; set; }

        public long? InvalidationCheckedTimestamp { get; set; }

        public long? BuildScheduledTimestamp { get; set; }

        public long ResumedTimestamp { get; set; }

        public long DrainedTimestamp { get; set; }

        public int InvalidationWaveBlockCount { get; set; }

        public int CarriedOverTaskCount { get; set; }

        public int AddedTaskCount { get; set; }

        /// <summary>The per-block invalidation wave records of this tact (spec Part 6.3) — taken right after the wave.</summary>
        public ConstantList<PipelineBlockWave>? WaveBlocks { get; set; }

        /// <summary>Only such a tact builds a changed part — an empty tact has no Building part (spec Part 4 §6).</summary>
        public bool HasBuildTasks { get; set; }

        /// <returns>True when the tact drain point is reached — its last participant.</returns>
        public bool CompleteDrainHandshake() => Interlocked.Decrement(ref _drainHandshakeParticipantsLeft) == 0;
    }
}
