/*
 * Turns trace graphic symbol data into a view representation within a DWG space view. For each
 * pair of object and view cache entries, it creates a mediator that gets the event publisher, both
 * entries and the injected list of symbol representations. The publisher and the list are set once
 * in the constructor and shared by every mediator this creator makes.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadViewDocuments;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class TraceGraphicSymbolViewRepresentationCreator : RepresentationCreator<ISpaceDwgViewData, ITraceGraphicSymbolData> {
    readonly IConcurrentEventPublisher _eventPublisher;
    readonly IReadOnlyList<ITraceGraphicSymbolRepresentation> _traceGraphicSymbolRepresentations;
    public TraceGraphicSymbolViewRepresentationCreator(
        IConcurrentEventPublisher eventPublisher,
        IReadOnlyList<ITraceGraphicSymbolRepresentation> traceGraphicSymbolRepresentations) {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(traceGraphicSymbolRepresentations);
        _eventPublisher = eventPublisher;
        _traceGraphicSymbolRepresentations = traceGraphicSymbolRepresentations;
    }
    /// <summary>
    /// The parent product instance, the representation factory and the creation context are not
    /// passed on to the mediator.
    /// </summary>
    protected override IViewRepresentation CreateViewRepresentation(
        IDataCacheEntry<ITraceGraphicSymbolData> objectData,
        IDataCacheEntry<ISpaceDwgViewData> viewData,
        IDataCacheEntry<IProductInstanceData>? parentProductInstanceData,
        IConcurrentRepresentationFactory representationFactory,
        RepresentationCreationContext creationContext) {
        // Only the two entries passed to the mediator are checked; parentProductInstanceData is
        // nullable by its type.
        Guard.ThrowIf.Argument.IsNull(viewData);
        Guard.ThrowIf.Argument.IsNull(objectData);
        return new TraceGraphicSymbolViewRepresentationMediator(_eventPublisher, objectData, viewData, _traceGraphicSymbolRepresentations);
    }
}
