using System.Collections.Generic;
using Eldeza.Bim.Descriptions;

namespace Eldeza.Bim.CacheControllers;

/// <summary>
/// A joint element instance with its own connection point, together with the connections nested in
/// it, from which <see cref="ConcurrentJointElementGripGroupDataCacheController"/> builds its grip group.
/// </summary>
internal sealed class ConnectionPointsOfInstanceOfEachNestingLevel
{
    public ConnectionPointsOfInstanceOfEachNestingLevel(IInstanceDescriptionForJointElementGripGroupCache instanceDescription,
                                                        IReadOnlyCollection<IGlobalInstanceWithConnectionDescription> innerConnections)
    {
        Guard.ThrowIf.Argument.IsNull(instanceDescription);
        Guard.ThrowIf.Argument.IsNull(innerConnections);

        InstanceDescription = instanceDescription;
        InnerConnections = innerConnections;
    }

    /// <summary>
    /// The joint element instance, with its global transformation and its own connection point.
    /// </summary>
    public IInstanceDescriptionForJointElementGripGroupCache InstanceDescription { get; }

    /// <summary>
    /// The connections nested in the instance, placed globally.
    /// </summary>
    public IReadOnlyCollection<IGlobalInstanceWithConnectionDescription> InnerConnections { get; }
}
