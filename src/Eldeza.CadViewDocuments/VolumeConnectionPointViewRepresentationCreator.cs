/*
 * Builds VolumeConnectionPointViewRepresentation objects, each wrapping one connection point data
 * entry and the DWG view data entry it is drawn in. The container creates one creator per request
 * within the application lifetime scope. Each creator owns one geometry cache and passes it to
 * every representation it makes, so those representations share cached connection geometry.
 */
using Eldeza.CadViewEntities;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.GripsCalculators;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Utils;

namespace Eldeza.CadViewDocuments
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class VolumeConnectionPointViewRepresentationCreator : RepresentationCreator<ISpaceDwgViewData, IDrawableFamilyDataDefinedByFacade<ISpaceConnectionPoint>>
    {
        private readonly IConcurrentEventPublisher _eventPublisher;
        private readonly IConcurrentSpaceConnectionCalculatorProvider _calculatorProvider;
        private readonly NonPumpingConcurrentLruCache<VolumeConnectionPointViewRepresentation.GeometryIdentifier, ConnectionViewGeometry> _geometryCache;

        public VolumeConnectionPointViewRepresentationCreator(IConcurrentEventPublisher eventPublisher, IConcurrentSpaceConnectionCalculatorProvider calculatorProvider)
        {
            Guard.ThrowIf.Argument.IsNull(calculatorProvider, nameof(calculatorProvider));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));

            _eventPublisher = eventPublisher;
            _calculatorProvider = calculatorProvider;
            // Holds at most 100 distinct geometry identifiers. Past that, the least recently used
            // entry is evicted and rebuilt on its next use.
            _geometryCache = new(100);
        }

        protected override IViewRepresentation CreateViewRepresentation(
            IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ISpaceConnectionPoint>> objectData,
            IDataCacheEntry<ISpaceDwgViewData> viewData,
            IDataCacheEntry<IProductInstanceData> parentProductInstanceData,
            IConcurrentRepresentationFactory representationFactory,
            RepresentationCreationContext creationContext)
        {
            // The object and view entries are required because the representation is built on both
            // of them.
            Guard.ThrowIf.Argument.IsNull(objectData, nameof(objectData));
            Guard.ThrowIf.Argument.IsNull(viewData, nameof(viewData));

            return new VolumeConnectionPointViewRepresentation(_eventPublisher, objectData, viewData, _calculatorProvider, _geometryCache);
        }
    }
}
