#region

using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataCache.Tables;

#endregion

namespace Eldeza.CadTableView;

/// <summary>
/// Represents a creator of <see cref="TableReferenceViewRepresentation"/>.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class TableReferenceViewRepresentationCreator
    : RepresentationCreator<ISpaceDwgViewData, ITableReferenceData>
{
    /// <summary>
    /// These two dependencies are captured once and shared by every representation this creator
    /// builds.
    /// </summary>
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentGraphicSymbolScalingMatrixCalculator _scalingMatrixCalculator;

    /// <summary>
    /// Initializes a new instance of the <see cref="TableReferenceViewRepresentationCreator"/> class.
    /// </summary>
    /// <param name="eventPublisher">The event publisher.</param>
    /// <param name="scalingMatrixCalculator">The graphic symbol scaling matrix calculator.</param>
    public TableReferenceViewRepresentationCreator(
        IConcurrentEventPublisher eventPublisher,
        IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator);

        _eventPublisher = eventPublisher;
        _scalingMatrixCalculator = scalingMatrixCalculator;
    }

    /// <summary>
    /// Creates a new instance of the <see cref="TableReferenceViewRepresentation"/>.
    /// </summary>
    /// <param name="objectData">The reference table data.</param>
    /// <param name="viewData">The view data.</param>
    /// <param name="parentProductInstanceData">The data of the parent product instance.</param>
    /// <param name="representationFactory">The representation factory.</param>
    /// <param name="creationContext">The representation creation context.</param>
    /// <returns>
    /// A new instance of the <see cref="TableReferenceViewRepresentation"/>.
    /// </returns>
    protected override IViewRepresentation CreateViewRepresentation(
        IDataCacheEntry<ITableReferenceData> objectData,
        IDataCacheEntry<ISpaceDwgViewData> viewData,
        IDataCacheEntry<IProductInstanceData>? parentProductInstanceData,
        IConcurrentRepresentationFactory representationFactory,
        RepresentationCreationContext creationContext)
    {
        // The parent product instance data may be null and is not used by this creator, so only
        // these three arguments are checked.
        Guard.ThrowIf.Argument.IsNull(viewData);
        Guard.ThrowIf.Argument.IsNull(objectData);
        Guard.ThrowIf.Argument.IsNull(creationContext);

        // Each representation gets a new block preparer from the context factory, so preparers are
        // never shared between representations.
        return new TableReferenceViewRepresentation(
            _eventPublisher,
            objectData,
            viewData,
            _scalingMatrixCalculator,
            creationContext.TableReferenceBlockPreparerFactory.Create());
    }
}
