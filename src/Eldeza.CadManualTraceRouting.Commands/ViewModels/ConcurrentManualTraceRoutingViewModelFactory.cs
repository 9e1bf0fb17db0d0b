/*
 * Creates concurrent manual trace-routing view models. Each call to Create checks its arguments,
 * builds a fresh ConcurrentTraceSelector from the command environment provider and the command
 * parameters' document, and passes that selector, the route info and the construction candidates
 * to an injected generic factory under the caller's lifetime. The attribute ties one instance of
 * this class to each lifetime scope tagged with IProjectLifetimeTag.
 */
using Eldeza.CadCommands;
using Eldeza.Constructions.Commands;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.TraceRouting.DataCache;

namespace Eldeza.CadManualTraceRouting.Commands.ViewModels;

[InstancePerMatchingLifetimeScope( typeof(IProjectLifetimeTag) )]
internal sealed class ConcurrentManualTraceRoutingViewModelFactory
    : IConcurrentManualTraceRoutingViewModelFactory
{
    private readonly IFactory<IConcurrentTraceSelector, RouteTraceInfo, ViewCurrentConstructionCandidates,
        IConcurrentManualTraceRoutingViewModel
    > _factory;

    public ConcurrentManualTraceRoutingViewModelFactory(
        IFactory<IConcurrentTraceSelector, RouteTraceInfo, ViewCurrentConstructionCandidates,
            IConcurrentManualTraceRoutingViewModel
        > factory )
    {
        Guard.ThrowIf.Argument.IsNull( factory );

        _factory = factory;
    }

    public IConcurrentManualTraceRoutingViewModel Create(
        ILifetime                      lifetime,
        CadCommandEnvironmentProvider  commandEnvironmentProvider,
        ProjectDocumentCommandParameters commandParameters,
        RouteTraceInfo                 routeTraceInfo,
        ViewCurrentConstructionCandidates constructionCandidates )
    {
        // All five arguments are checked before anything is built, so a null argument fails before
        // a selector exists.
        Guard.ThrowIf.Argument.IsNull( lifetime );
        Guard.ThrowIf.Argument.IsNull( commandEnvironmentProvider );
        Guard.ThrowIf.Argument.IsNull( commandParameters );
        Guard.ThrowIf.Argument.IsNull( routeTraceInfo );
        Guard.ThrowIf.Argument.IsNull( constructionCandidates );

        // Each view model gets its own selector, and only the Document is taken from
        // commandParameters.
        ConcurrentTraceSelector traceSelector = new(
            commandEnvironmentProvider,
            commandParameters.Document );

        return _factory.Create(
            lifetime,
            traceSelector,
            routeTraceInfo,
            constructionCandidates );
    }
}
