/*
 * Builds air distributor views. The container creates this creator with an event publisher and a
 * sphere tessellator factory, and the factory goes to the one-point creator base. Each
 * CreateViewRepresentation call pairs the given object and view cache entries with that publisher
 * and the base's SphereTessellator in a new view.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.VentilationData;

namespace Eldeza.CadVentilationView
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class AirDistributorEquipmentViewRepresentationCreator : VentilationEquipmentWithOnePointViewRepresentationCreator<IAirDistributorEquipment>
    {
        /// <summary>
        /// Kept for the creator's lifetime, so every view it makes publishes through this one
        /// publisher.
        /// </summary>
        private readonly IConcurrentEventPublisher _eventPublisher;

        public AirDistributorEquipmentViewRepresentationCreator(IConcurrentEventPublisher eventPublisher, IConcurrentSphereTessellatorFactory sphereTessellatorFactory) 
            : base(sphereTessellatorFactory)
        {
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            Guard.ThrowIf.Argument.IsNull(sphereTessellatorFactory, nameof(sphereTessellatorFactory));
            _eventPublisher = eventPublisher;
        }

        #region Overrides
        protected override IViewRepresentation CreateViewRepresentation(IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<IAirDistributorEquipment>> objectData, IDataCacheEntry<ISpaceDwgViewData> viewData, IDataCacheEntry<IProductInstanceData> parentProductInstanceData, IConcurrentRepresentationFactory representationFactory, RepresentationCreationContext creationContext) 
        {
            Guard.ThrowIf.Argument.IsNull(viewData, nameof(viewData));
            Guard.ThrowIf.Argument.IsNull(objectData, nameof(objectData));
            // A new view is made on each call and nothing is cached. The view's constructor checks
            // both entries again, along with the publisher and the tessellator.
            return new AirDistributorEquipmentViewRepresentation(_eventPublisher, objectData, viewData, SphereTessellator);
        }
        #endregion
    }
}
