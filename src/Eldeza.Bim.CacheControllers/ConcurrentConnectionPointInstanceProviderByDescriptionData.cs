/*
 * Finds which of a trace's nested connections sit at the two ends of its axis. It maps the axis's
 * first and last interpolation points into global coordinates and picks, for each, the connection
 * whose global translation is nearest. The overload for InstanceForCenteredTraceAxis reuses that
 * pick and turns the two connections into connection point parameters.
 * AggregateConnectionInstances is separate and only lists connection points.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Bim.CacheControllers;

/// <summary>
/// Takes a trace's axis ends to the global coordinates by the trace's transformation and picks the
/// inner connection nearest to each end.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentConnectionPointInstanceProviderByDescriptionData : IConcurrentConnectionPointInstanceProviderByDescriptionData
{
    public bool TryGetAxisConnectionPoints(
        IInstanceDescriptionWithAxis trace,
        IEnumerable<IGlobalInstanceWithConnectionDescription> innerConnections,
        [MaybeNullWhen(false)] out IGlobalInstanceWithConnectionDescription beginConnection,
        [MaybeNullWhen(false)] out IGlobalInstanceWithConnectionDescription endConnection)
    {
        Guard.ThrowIf.Argument.IsNull(trace);
        Guard.ThrowIf.Argument.IsNull(innerConnections);

        // Materialized once so the list can be counted and then scanned for both ends without
        // enumerating the input again.
        var connections = innerConnections.ToList();
        var points = trace.Axis.InterpolationPoints;
        // The out values are set before the early return, so a false result leaves them null.
        beginConnection = null;
        endConnection = null;
        // Fewer than two connections cannot give two distinct ends, and a single axis point would
        // make the first and last point the same.
        if (connections.Count < 2 || points.Count < 2)
        {
            return false;
        }

        var transformation = trace.TransformationMatrix.Transformation;
        beginConnection = Nearest(connections, transformation.Transform(points[0]));
        endConnection = Nearest(connections, transformation.Transform(points[^1]));
        // If one connection is nearest to both ends, the result is false even though both out
        // values hold that connection.
        return !ReferenceEquals(beginConnection, endConnection);
    }

    public bool TryGetAxisConnectionPoints(
        InstanceForCenteredTraceAxis trace,
        out ConnectionPointParameters beginConnectionPoint,
        out ConnectionPointParameters endConnectionPoint)
    {
        Guard.ThrowIf.Argument.IsNull(trace);

        beginConnectionPoint = default;
        endConnectionPoint = default;
        if (!TryGetAxisConnectionPoints(trace.Trace, trace.InnerConnections, out var begin, out var end))
        {
            return false;
        }

        beginConnectionPoint = new ConnectionPointParameters(begin.GlobalTransformationMatrix.Transformation, begin.ConnectionPoint);
        endConnectionPoint = new ConnectionPointParameters(end.GlobalTransformationMatrix.Transformation, end.ConnectionPoint);
        return true;
    }

    public List<ConnectionPointInstance> AggregateConnectionInstances(
        TransformationMatrix globalTransformation,
        ISpaceConnectionPoint connectionPoint,
        IEnumerable<IGlobalInstanceWithConnectionDescription> innerConnections)
    {
        Guard.ThrowIf.Argument.IsNull(globalTransformation);
        Guard.ThrowIf.Argument.IsNull(connectionPoint);
        Guard.ThrowIf.Argument.IsNull(innerConnections);

        // The instance's own point is always first, at index 0, followed by the inner connections
        // in input order.
        var instances = new List<ConnectionPointInstance> { new(globalTransformation, connectionPoint) };
        instances.AddRange(innerConnections.Select(inner => new ConnectionPointInstance(inner.GlobalTransformationMatrix.Transformation, inner.ConnectionPoint)));
        return instances;
    }

    private static IGlobalInstanceWithConnectionDescription Nearest(List<IGlobalInstanceWithConnectionDescription> connections, Position3D position)
    {
        // Distances are compared in meters. MinBy keeps the first of equally near connections, and
        // the list is never empty here because of the count check above.
        return connections.MinBy(connection => connection.GlobalTransformationMatrix.Transformation.Translation.DistanceTo(position).Meter.Value)!;
    }
}
