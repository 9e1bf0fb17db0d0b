/*
 * Represents one whole trace in the traces graph: one product instance with its two end connection
 * points and the two ends of its axis. Instances are made only through TryCreate, which asks the
 * connection point provider to pick the axis connection points from the trace's collected inner
 * connections. If the provider finds none, no node is created and the caller gets false. The node
 * is always linked to exactly one object, its own id, which keeps LinkedObjects, LinkedObjectCount
 * and TryGetId consistent with each other.
 */
namespace Eldeza.Bim.CacheControllers.TracesGraphController;

using Eldeza.AssociativityObjects;
using Eldeza.Bim.Descriptions;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

internal sealed partial class TraceNode : ITraceNode
{
    public ConnectionPointParameters BeginTrace { get; }

    public ConnectionPointParameters EndTrace { get; }

    public Position3D BeginAxis { get; }

    public Position3D EndAxis { get; }

    IEnumerable<ProductInstanceId> ITracesGraphNode.LinkedObjects
    {
        get
        {
            // Yields only the node's own id, matching LinkedObjectCount of 1.
            yield return _id;
        }
    }

    public int LinkedObjectCount => 1;

    /// <summary>
    /// Always succeeds, unlike a trace part node, which has no id of its own.
    /// </summary>
    public bool TryGetId(out ProductInstanceId id)
    {
        id = _id;
        return true;
    }

    private TraceNode(
        ProductInstanceId id,
        ConnectionPointParameters beginTrace,
        ConnectionPointParameters endTrace,
        Position3D beginAxis,
        Position3D endAxis)
    {
        _id = id;
        BeginTrace = beginTrace;
        EndTrace = endTrace;
        BeginAxis = beginAxis;
        EndAxis = endAxis;
    }

    internal static bool TryCreate(
        IConcurrentConnectionPointInstanceProviderByDescriptionData connectionPointsProvider,
        TraceWithConnections trace,
        [MaybeNullWhen(false)] out IGlobalInstanceWithConnectionDescription beginTrace,
        [MaybeNullWhen(false)] out IGlobalInstanceWithConnectionDescription endTrace,
        [MaybeNullWhen(false)] out TraceNode result)
    {
        Guard.ThrowIf.Argument.IsNull(connectionPointsProvider);
        Guard.ThrowIf.Argument.IsNull(trace);

        // Result is cleared up front so the false path leaves it null; beginTrace and endTrace are
        // set by the provider call itself.
        result = null;

        if (!connectionPointsProvider.TryGetAxisConnectionPoints(
            trace.Instance,
            trace.InnerConnections.AsEnumerable(),
            out beginTrace,
            out endTrace))
        {
            return false;
        }

        // Axis ends come from the trace description, separately from the two connection points.
        var (beginAxis, endAxis) = GetAxis(trace);
        result = new TraceNode(
            trace.Id,
            CreateConnectionPoint(beginTrace),
            CreateConnectionPoint(endTrace),
            beginAxis,
            endAxis);

        return true;
    }

    private static ConnectionPointParameters CreateConnectionPoint(
        IGlobalInstanceWithConnectionDescription instance)
    {
        // Pairs the instance's global transformation with its connection point description, so the
        // stored point sits in global coordinates.
        return new(instance.GlobalTransformationMatrix.Transformation, instance.ConnectionPoint);
    }

    private readonly ProductInstanceId _id;
}
