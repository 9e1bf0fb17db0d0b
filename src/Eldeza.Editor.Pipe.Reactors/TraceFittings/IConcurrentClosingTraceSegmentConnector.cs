using Eldeza.Editor.Pipe.Events;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.Trace;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings;

/// <summary>
/// Joins the last segment of a routed trace to the connection it ends on. Written from its committed call logger and
/// callers; no file of the first commit holds it.
/// </summary>
public interface IConcurrentClosingTraceSegmentConnector
{
    /// <summary>
    /// The ways the planned closing segment can meet <paramref name="endTraceConnection"/>.
    /// </summary>
    ClosingTraceSegmentConnectionsData GetConnections(IRepositoryReadAccess readAccess, ModelId traceToInsertId,
        TraceAxisPlacement traceAxis, TraceSegmentInsertionPlan plan, TraceConnectionPointParameters endTraceConnection);

    /// <summary>
    /// Connects <paramref name="traceToClose"/> to <paramref name="endTraceConnection"/>, through the joint element
    /// <paramref name="endJointElementId"/> when one is given; false when they cannot be joined.
    /// </summary>
    bool TryConnect(TargetProductInfo target, RepositoryWriteAccess writeAccess, IProductInstance traceToClose,
        TraceAxisPlacement traceAxis, TraceConnectionPointParameters endTraceConnection, ModelId? endJointElementId,
        bool canRotateTrace);
}
