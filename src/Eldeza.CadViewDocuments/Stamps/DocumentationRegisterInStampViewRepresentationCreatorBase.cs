/*
 * Builds the view representation for a documentation register placed in a stamp within a space
 * drawing view. The constructor stores four injected dependencies and rejects any that are null.
 * Each creation wraps the register data and the view data in a TableInStampViewRepresentation. It
 * adds a cutter obtained from the kind, which receives the stored stamp parts provider and three
 * helpers from the creation context. Derived creators only fix the two type arguments and pass
 * their dependencies through.
 */
namespace Eldeza.CadViewDocuments.Stamps;

using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using static Guard.ThrowIf;

internal abstract class DocumentationRegisterInStampViewRepresentationCreatorBase<TRegisterInStamp, TRegisterInStampData>
    : RepresentationCreator<ISpaceDwgViewData, TRegisterInStampData>
    where TRegisterInStamp : class, IDocumentationRegisterInStamp
    where TRegisterInStampData : class, IDocumentationRegisterInStampData<TRegisterInStamp, object> {
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentStampPartsProvider _stampPartsProvider;
    private readonly IConcurrentGraphicSymbolScalingMatrixCalculator _scalingMatrixCalculator;
    /// <summary>
    /// The kind supplies a new cutter for each created representation and ties this creator to one
    /// register and data type pair.
    /// </summary>
    private readonly ITableInStampKind<TRegisterInStamp, TRegisterInStampData> _kind;

    protected DocumentationRegisterInStampViewRepresentationCreatorBase(
        IConcurrentEventPublisher eventPublisher,
        IConcurrentStampPartsProvider stampPartsProvider,
        IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator,
        ITableInStampKind<TRegisterInStamp, TRegisterInStampData> kind
    ) {
        Argument.IsNull(eventPublisher, nameof(eventPublisher));
        Argument.IsNull(stampPartsProvider, nameof(stampPartsProvider));
        Argument.IsNull(scalingMatrixCalculator, nameof(scalingMatrixCalculator));
        Argument.IsNull(kind, nameof(kind));

        _eventPublisher = eventPublisher;
        _stampPartsProvider = stampPartsProvider;
        _scalingMatrixCalculator = scalingMatrixCalculator;
        _kind = kind;
    }

    /// <summary>
    /// Sealed, so every register-in-stamp creator produces the same representation type;
    /// parentProductInstanceData and representationFactory are neither checked nor used.
    /// </summary>
    protected sealed override IViewRepresentation CreateViewRepresentation(
        IDataCacheEntry<TRegisterInStampData> objectData,
        IDataCacheEntry<ISpaceDwgViewData> viewData,
        IDataCacheEntry<IProductInstanceData> parentProductInstanceData,
        IConcurrentRepresentationFactory representationFactory,
        RepresentationCreationContext creationContext
    ) {
        Argument.IsNull(objectData, nameof(objectData));
        Argument.IsNull(viewData, nameof(viewData));
        Argument.IsNull(creationContext, nameof(creationContext));

        return new TableInStampViewRepresentation<TRegisterInStamp, TRegisterInStampData>(
            _eventPublisher,
            objectData,
            viewData,
            _scalingMatrixCalculator,
            _kind.CreateCutter(
                _stampPartsProvider,
                creationContext.TableReferenceBlockPreparerFactory,
                creationContext.DocumentationRegisterBlockPreparerFactory,
                creationContext.TableInStampLayoutWriter
            )
        );
    }
}
