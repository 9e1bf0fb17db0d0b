/*
 * Builds the drawable view representation of an element graphic symbol inside a DWG space view.
 * The container supplies eight concurrent services once. The constructor checks them and stores
 * them in read-only fields. Each CreateViewRepresentation call then passes those same service
 * instances, together with the symbol cache entry and the view cache entry, to a new
 * ElementGraphicSymbolViewRepresentation. The creator keeps no per-call state, so every
 * representation it produces shares the one set of injected services.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadViewDocuments.BoundingBoxProviders;
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelRepository.CommonFamilyHelpers;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.Guard;

namespace Eldeza.CadViewDocuments
{
    /// <summary>
    /// The lifetime attribute names IApplicationLifetimeTag as the scope tag for per-request
    /// resolution. The instance carries only the injected services, so reusing it across create
    /// calls leaks no data from one call into the next.
    /// </summary>
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class ElementGraphicSymbolViewRepresentationCreator : RepresentationCreator<ISpaceDwgViewData, IElementGraphicSymbolData>
    {
        /// <summary>
        /// These fields are assigned once in the constructor and never reassigned, so every
        /// representation built here receives these exact service instances.
        /// </summary>
        private readonly IConcurrentEventPublisher _eventPublisher;
        private readonly IConcurrentGraphicSymbolPartsProvider _graphicSymbolPartsProvider;
        private readonly IConcurrentGraphicSymbolScalingMatrixCalculator _scalingMatrixCalculator;
        private readonly IConcurrentGraphicSymbolSpecificLayerSettings _graphicSymbolSpecificLayerSettings;
        private readonly IConcurrentProductInstanceWithGraphicSymbolTransformationProvider _productInstanceWithGraphicSymbolTransformationProvider;
        /// <summary>
        /// Despite its name, this field holds the resize-to-match-connection-points provider, not
        /// the product instance transformation provider kept in the field above.
        /// </summary>
        private readonly IConcurrentGraphicSymbolResizeToMatchConnectionPointsTransformationProvider _concurrentGraphicSymbolTransformationProvider;
        private readonly IConcurrentGraphicFamilyBoundingBoxProvider _boundingBoxProvider;
        private readonly IConcurrentOrderedConnectionPointsProvider _orderedConnectionPointsProvider;

        /// <summary>
        /// All eight services are required; each is checked for null here so a missing registration
        /// fails at construction instead of at first draw.
        /// </summary>
        public ElementGraphicSymbolViewRepresentationCreator(IConcurrentEventPublisher eventPublisher,
            IConcurrentGraphicSymbolPartsProvider graphicSymbolPartsProvider,
            IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator,
            IConcurrentGraphicSymbolSpecificLayerSettings graphicSymbolSpecificLayerSettings,
            IConcurrentProductInstanceWithGraphicSymbolTransformationProvider productInstanceWithGraphicSymbolTransformationProvider,
            IConcurrentGraphicFamilyBoundingBoxProvider boundingBoxProvider,
            IConcurrentGraphicSymbolResizeToMatchConnectionPointsTransformationProvider concurrentGraphicSymbolTransformationProvider,
            IConcurrentOrderedConnectionPointsProvider orderedConnectionPointsProvider)
        {
            // The checks run before any assignment, so a null argument throws while the object
            // still has no fields set; the check order decides which name is reported first.
            Guard.ThrowIf.Argument.IsNull(concurrentGraphicSymbolTransformationProvider, nameof(concurrentGraphicSymbolTransformationProvider));
            Guard.ThrowIf.Argument.IsNull(boundingBoxProvider, nameof(boundingBoxProvider));
            Guard.ThrowIf.Argument.IsNull(productInstanceWithGraphicSymbolTransformationProvider, nameof(productInstanceWithGraphicSymbolTransformationProvider));
            Guard.ThrowIf.Argument.IsNull(graphicSymbolSpecificLayerSettings, nameof(graphicSymbolSpecificLayerSettings));
            Guard.ThrowIf.Argument.IsNull(orderedConnectionPointsProvider, nameof(orderedConnectionPointsProvider));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            Guard.ThrowIf.Argument.IsNull(graphicSymbolPartsProvider, nameof(graphicSymbolPartsProvider));
            Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator, nameof(scalingMatrixCalculator));
            // Assignment order does not matter, since each parameter is copied only into its
            // matching field.
            _eventPublisher = eventPublisher;
            _scalingMatrixCalculator = scalingMatrixCalculator;
            _graphicSymbolSpecificLayerSettings = graphicSymbolSpecificLayerSettings;
            _productInstanceWithGraphicSymbolTransformationProvider = productInstanceWithGraphicSymbolTransformationProvider;
            _boundingBoxProvider = boundingBoxProvider;
            _concurrentGraphicSymbolTransformationProvider = concurrentGraphicSymbolTransformationProvider;
            _orderedConnectionPointsProvider = orderedConnectionPointsProvider;
            _graphicSymbolPartsProvider = graphicSymbolPartsProvider;
        }

        /// <summary>
        /// The parent product instance data, representation factory and creation context are not
        /// used: the representation depends only on the symbol data, the view data and the injected
        /// services.
        /// </summary>
        protected override IViewRepresentation CreateViewRepresentation(IDataCacheEntry<IElementGraphicSymbolData> objectData,
            IDataCacheEntry<ISpaceDwgViewData> viewData, IDataCacheEntry<IProductInstanceData> parentProductInstanceData,
            IConcurrentRepresentationFactory representationFactory,
            RepresentationCreationContext creationContext)
        {
            // Both cache entries are passed into the representation and kept there, so a null
            // entry is rejected before anything is built.
            Guard.ThrowIf.Argument.IsNull(viewData, nameof(viewData));
            // viewData is checked first, so when both entries are null the exception names
            // viewData.
            Guard.ThrowIf.Argument.IsNull(objectData, nameof(objectData));
            // A new representation is created on every call and nothing is cached here. Services
            // go in the constructor's parameter order, with the two cache entries placed right
            // after the event publisher.
            return new ElementGraphicSymbolViewRepresentation(_eventPublisher, objectData, viewData,
                _graphicSymbolPartsProvider, _scalingMatrixCalculator,
                _graphicSymbolSpecificLayerSettings, _productInstanceWithGraphicSymbolTransformationProvider,
                _boundingBoxProvider, _concurrentGraphicSymbolTransformationProvider, _orderedConnectionPointsProvider);
        }
    }
}
