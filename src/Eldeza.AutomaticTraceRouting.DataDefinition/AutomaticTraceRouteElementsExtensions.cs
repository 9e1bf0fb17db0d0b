using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.AutomaticTraceRouting.DataDefinition;

/// <summary>
/// A route's endpoint elements and the trace axis it is laid on. Written from Eldeza.Editor.Pipe.Reactors's route inserter, its one caller;
/// no file of the first commit holds them.
/// </summary>
public static class AutomaticTraceRouteElementsExtensions
{
    extension(AutomaticTraceRoute traceRoute)
    {
        /// <summary>
        /// The element at the route's start connection.
        /// </summary>
        public AutomaticTraceElement FirstElement => traceRoute.Elements[0];

        /// <summary>
        /// The element at the route's end connection.
        /// </summary>
        public AutomaticTraceElement LastElement => traceRoute.Elements[traceRoute.Elements.Count - 1];

        /// <summary>
        /// The route is laid from connection point to connection point (Eldeza.AutomaticTraceRouting.Implementation's builder moves along their positions, the
        /// centres of the connections), so its straight elements' axis is their middle centre one.
        /// </summary>
        public TraceAxisKind TraceAxisKind => TraceAxisKind.MiddleCenter;
    }
}
