namespace Eldeza.Pipeline.Diagnostics;

/// <summary>
///     Per-block summary for one pipeline wave.
/// </summary>
public readonly record struct PipelineBlockWave(
    string BlockName,
    int BlockNumber,
    long ElapsedTicks,
    int ChangedInputCount);
