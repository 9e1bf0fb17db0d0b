/*
 * Creates cross views. The container supplies one event publisher, and each
 * CreateViewRepresentation call checks the object and view cache entries and wraps them with that
 * publisher in a new cross view, whose three lines come from the cross's lengths and branch angle.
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
    internal sealed class CrossVentilationEquipmentViewRepresentationCreator : RepresentationCreator<ISpaceDwgViewData, IDrawableFamilyDataDefinedByFacade<ICrossVentilationEquipment>>
    {
        /// <summary>
        /// Every cross view this creator builds gets this same publisher.
        /// </summary>
        private readonly IConcurrentEventPublisher _eventPublisher;

        public CrossVentilationEquipmentViewRepresentationCreator(IConcurrentEventPublisher eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            _eventPublisher = eventPublisher;
        }

        #region Overrides
        protected override IViewRepresentation CreateViewRepresentation(IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ICrossVentilationEquipment>> objectData, IDataCacheEntry<ISpaceDwgViewData> viewData, IDataCacheEntry<IProductInstanceData> parentProductInstanceData, IConcurrentRepresentationFactory representationFactory, RepresentationCreationContext creationContext) 
        {
            Guard.ThrowIf.Argument.IsNull(viewData, nameof(viewData));
            Guard.ThrowIf.Argument.IsNull(objectData, nameof(objectData));
            // Each call makes a new view; a null entry throws before construction.
            return new CrossVentilationEquipmentViewRepresentation(_eventPublisher, objectData, viewData);
        }
        #endregion
    }
}
