/*
 * Builds table-reference representations for table-reference data shown in a DWG view. The event
 * publisher, parts provider, scaling calculator and kind come from the constructor and are shared
 * by every representation this creator makes. Each call builds a new cutter through the kind. The
 * cutter combines the shared parts provider with two block preparer factories and a layout writer
 * taken from the creation context. The parent product instance data and the representation factory
 * are not read.
 */
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadViewDocuments.Stamps;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class TableReferenceInStampViewRepresentationCreator : RepresentationCreator<ISpaceDwgViewData, ITableReferenceInStampData>
{
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentStampPartsProvider _stampPartsProvider;
    private readonly IConcurrentGraphicSymbolScalingMatrixCalculator _scalingMatrixCalculator;
    /// <summary>
    /// Supplies the cutter for each representation, which ties this creator to the table reference
    /// kind.
    /// </summary>
    private readonly ITableInStampKind<ITableReferenceInStamp, ITableReferenceInStampData> _kind;

    public TableReferenceInStampViewRepresentationCreator(IConcurrentEventPublisher eventPublisher
        , IConcurrentStampPartsProvider stampPartsProvider
        , IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator
        , ITableInStampKind<ITableReferenceInStamp, ITableReferenceInStampData> kind)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(stampPartsProvider);
        Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator);
        Guard.ThrowIf.Argument.IsNull(kind);

        _eventPublisher = eventPublisher;
        _stampPartsProvider = stampPartsProvider;
        _scalingMatrixCalculator = scalingMatrixCalculator;
        _kind = kind;
    }

    protected override IViewRepresentation CreateViewRepresentation(IDataCacheEntry<ITableReferenceInStampData> objectData
        , IDataCacheEntry<ISpaceDwgViewData> viewData
        , IDataCacheEntry<IProductInstanceData> parentProductInstanceData
        , IConcurrentRepresentationFactory representationFactory
        , RepresentationCreationContext creationContext)
    {
        // Only these three arguments are required. `parentProductInstanceData` and
        // `representationFactory` are not checked, because they are not used.
        Guard.ThrowIf.Argument.IsNull(objectData);
        Guard.ThrowIf.Argument.IsNull(viewData);
        Guard.ThrowIf.Argument.IsNull(creationContext);

        // Each representation gets its own cutter, built from the factories in the current
        // creation context.
        return new TableReferenceInStampViewRepresentation(_eventPublisher
            , objectData
            , viewData
            , _scalingMatrixCalculator
            , _kind.CreateCutter(_stampPartsProvider
                , creationContext.TableReferenceBlockPreparerFactory
                , creationContext.DocumentationRegisterBlockPreparerFactory
                , creationContext.TableInStampLayoutWriter));

    }
}
