using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// Plans the insertion of a straight trace segment: its connection to the previous trace (directly or through a
/// fitting of the whitelist) and its placement. Written from its committed call logger and callers; no file of the
/// first commit holds it.
/// </summary>
public interface IConcurrentTraceSegmentInsertionPlanCalculator
{
    /// <summary>
    /// False when the trace product or its description is missing, when it joins the previous trace neither directly
    /// nor through an allowed fitting, or when its placement leaves no axis.
    /// </summary>
    bool TryPlanSegmentInsertion(IRepositoryReadAccess readAccess, ModelId traceToInsertId, TraceAxisPlacement traceAxis,
        TraceConnectionPointParameters previousTraceConnection, JointElementProductsWhitelist jointElementProductsWhitelist,
        out TraceSegmentInsertionPlan traceSegmentInsertionPlan);
}
