/*
 * Exposes pipeline work counts both as aggregate totals and as per-block entries.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Pipeline.Diagnostics;

public interface IConcurrentPipelineWorkCounters
{
    PipelineWorkTotals GetTotals();

    ConstantList<PipelineBlockWork> GetBlockWork();
}
