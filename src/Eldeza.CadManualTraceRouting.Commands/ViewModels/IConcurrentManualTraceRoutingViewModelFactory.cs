using Eldeza.CadCommands;
using Eldeza.Constructions.Commands;
using Eldeza.TraceRouting.DataCache;

namespace Eldeza.CadManualTraceRouting.Commands.ViewModels;

/// <summary>
/// Makes the routing view model of one run of the manual routing command. Written from
/// <see cref="ConcurrentManualTraceRoutingViewModelFactory"/> and its committed call logger; no file of
/// the first commit holds it.
/// </summary>
internal interface IConcurrentManualTraceRoutingViewModelFactory
{
    IConcurrentManualTraceRoutingViewModel Create(
        ILifetime lifetime,
        CadCommandEnvironmentProvider commandEnvironmentProvider,
        ProjectDocumentCommandParameters commandParameters,
        RouteTraceInfo routeTraceInfo,
        ViewCurrentConstructionCandidates constructionCandidates);
}
