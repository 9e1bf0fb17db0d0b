namespace Eldeza.Pipeline.Diagnostics;

/// <summary>
///     Per-block work totals.
/// </summary>
public readonly record struct PipelineBlockWork(
    string BlockName,
    int BlockNumber,
    PipelineWorkTotals Work);
