/*
 * Builds working-drawings register view representations for space DWG views. The creator keeps the
 * event publisher and scaling calculator it was constructed with and passes those same instances
 * to every representation it creates. Each call supplies its own register data, view data and
 * creation context. The context's factory provides a block preparer for that call.
 */
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadTableView;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class WorkingDrawingsRegisterViewRepresentationCreator : RepresentationCreator<ISpaceDwgViewData, IWorkingDrawingsRegisterData>
{
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentGraphicSymbolScalingMatrixCalculator _scalingMatrixCalculator;

    public WorkingDrawingsRegisterViewRepresentationCreator(IConcurrentEventPublisher eventPublisher, IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator);
        _eventPublisher = eventPublisher;
        _scalingMatrixCalculator = scalingMatrixCalculator;
    }

    /// <summary>
    /// Only objectData, viewData and creationContext are checked for null here, because those are
    /// the ones this method reads or forwards.
    /// </summary>
    protected override IViewRepresentation CreateViewRepresentation(IDataCacheEntry<IWorkingDrawingsRegisterData> objectData, IDataCacheEntry<ISpaceDwgViewData> viewData, IDataCacheEntry<IProductInstanceData>? parentProductInstanceData, IConcurrentRepresentationFactory representationFactory, RepresentationCreationContext creationContext)
    {
        Guard.ThrowIf.Argument.IsNull(viewData);
        Guard.ThrowIf.Argument.IsNull(objectData);
        Guard.ThrowIf.Argument.IsNull(creationContext);

        // Each representation gets its own block preparer from the context's factory. It is typed
        // to working-drawings register template entries so it matches the fill-entries table
        // source produced by GetTableSource.
        return new WorkingDrawingsRegisterViewRepresentation(_eventPublisher, objectData, viewData, _scalingMatrixCalculator, creationContext.DocumentationRegisterBlockPreparerFactory.Create<WorkingDrawingsRegisterTemplateEntries>());
    }
}
