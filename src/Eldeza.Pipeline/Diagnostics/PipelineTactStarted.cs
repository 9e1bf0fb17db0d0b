/*
 * Payload for a starting tact, carrying its kind and changed-block count.
 */
namespace Eldeza.Pipeline.Diagnostics;

public readonly record struct PipelineTactStarted(int PipelineId, long TactId, PipelineTactKind Kind, long Timestamp, int ChangedBlockCount);
