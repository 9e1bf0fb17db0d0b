namespace Eldeza.Pipeline.Diagnostics;

/// <summary>
///     Invalidation publish event for diagnostics.
/// </summary>
public readonly record struct PipelineInvalidationPublished(
    long Timestamp,
    PipelineInvalidationSource Source);
