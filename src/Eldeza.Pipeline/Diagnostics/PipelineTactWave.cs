/*
 * Payload carrying the per-block wave entries for one tact of a pipeline.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Pipeline.Diagnostics;

public readonly record struct PipelineTactWave(int PipelineId, long TactId, ConstantList<PipelineBlockWave> Blocks);
