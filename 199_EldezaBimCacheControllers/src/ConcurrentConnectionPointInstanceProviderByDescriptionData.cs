using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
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

        var connections = innerConnections.ToList();
        var points = trace.Axis.InterpolationPoints;
        beginConnection = null;
        endConnection = null;
        if (connections.Count < 2 || points.Count < 2)
        {
            return false;
        }

        var transformation = trace.TransformationMatrix.Transformation;
        beginConnection = Nearest(connections, transformation.Transform(points[0]));
        endConnection = Nearest(connections, transformation.Transform(points[^1]));
        return !ReferenceEquals(beginConnection, endConnection);
    }

    private static IGlobalInstanceWithConnectionDescription Nearest(List<IGlobalInstanceWithConnectionDescription> connections, Position3D position)
    {
        return connections.MinBy(connection => connection.GlobalTransformationMatrix.Transformation.Translation.DistanceTo(position).Meter)!;
    }
}
