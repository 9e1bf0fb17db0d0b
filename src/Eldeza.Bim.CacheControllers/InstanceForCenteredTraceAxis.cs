using System.Collections.Generic;
using Eldeza.Bim.Descriptions;

namespace Eldeza.Bim.CacheControllers;

/// <summary>
/// A trace instance with a linear axis, together with the connections nested in it, from which
/// <see cref="ConcurrentCenteredTraceAxisDataCacheController"/> builds the trace's centred axis.
/// </summary>
public sealed class InstanceForCenteredTraceAxis
{
    public InstanceForCenteredTraceAxis(IInstanceDescriptionWithAxis trace,
                                        IReadOnlyCollection<IGlobalInstanceWithConnectionDescription> innerConnections)
    {
        Guard.ThrowIf.Argument.IsNull(trace);
        Guard.ThrowIf.Argument.IsNull(innerConnections);

        Trace = trace;
        InnerConnections = innerConnections;
    }

    /// <summary>
    /// The trace instance, with its axis and transformation.
    /// </summary>
    public IInstanceDescriptionWithAxis Trace { get; }

    /// <summary>
    /// The connections nested in the trace, placed globally.
    /// </summary>
    public IReadOnlyCollection<IGlobalInstanceWithConnectionDescription> InnerConnections { get; }
}
