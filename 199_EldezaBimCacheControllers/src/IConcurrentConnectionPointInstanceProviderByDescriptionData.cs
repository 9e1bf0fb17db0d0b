using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Bim.Descriptions;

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
}
