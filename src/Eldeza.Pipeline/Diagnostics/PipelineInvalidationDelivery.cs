namespace Eldeza.Pipeline.Diagnostics;

/// <summary>
///     Delivery data for an invalidation publish.
/// </summary>
public readonly record struct PipelineInvalidationDelivery(
    long Timestamp,
    int MessageCount,
    int EventCount,
    int ExternalRegistrationCount);
