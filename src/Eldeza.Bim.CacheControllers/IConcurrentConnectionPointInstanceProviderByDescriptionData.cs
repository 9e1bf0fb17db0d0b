using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Bim.Descriptions;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Bim.CacheControllers;

/// <summary>
/// Finds connection points of an instance from the descriptions the description routers hand to the
/// cache controllers, not from the repository.
/// </summary>
public interface IConcurrentConnectionPointInstanceProviderByDescriptionData
{
    /// <summary>
    /// The connections among the trace's inner connections at the begin and at the end of its axis;
    /// false when they are fewer than two or one connection is nearest to both ends.
    /// </summary>
    bool TryGetAxisConnectionPoints(
        IInstanceDescriptionWithAxis trace,
        IEnumerable<IGlobalInstanceWithConnectionDescription> innerConnections,
        [MaybeNullWhen(false)] out IGlobalInstanceWithConnectionDescription beginConnection,
        [MaybeNullWhen(false)] out IGlobalInstanceWithConnectionDescription endConnection);

    /// <summary>
    /// The connection points at the begin and at the end of a trace's axis, taken from the trace's
    /// inner connections as the overload above picks them; false when it finds none.
    /// </summary>
    bool TryGetAxisConnectionPoints(
        InstanceForCenteredTraceAxis trace,
        out ConnectionPointParameters beginConnectionPoint,
        out ConnectionPointParameters endConnectionPoint);

    /// <summary>
    /// An instance's own connection point, placed by the instance's global transformation, followed
    /// by the connection points of its inner connections, each placed by its own global transformation.
    /// </summary>
    List<ConnectionPointInstance> AggregateConnectionInstances(
        TransformationMatrix globalTransformation,
        ISpaceConnectionPoint connectionPoint,
        IEnumerable<IGlobalInstanceWithConnectionDescription> innerConnections);
}
