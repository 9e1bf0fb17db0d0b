/*
 * Creates straight duct views. The container supplies one event publisher, and each
 * CreateViewRepresentation call checks the object and view cache entries and wraps them with that
 * publisher in a new linear view, whose two points are laid along the duct's length.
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
    internal sealed class LinearVentilationEquipmentViewRepresentationCreator : RepresentationCreator<ISpaceDwgViewData, IDrawableFamilyDataDefinedByFacade<ILinearVentilationEquipment>>
    {
        /// <summary>
        /// Shared by all linear views this creator builds.
        /// </summary>
        private readonly IConcurrentEventPublisher _eventPublisher;

        public LinearVentilationEquipmentViewRepresentationCreator(IConcurrentEventPublisher eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            _eventPublisher = eventPublisher;
        }

        #region Overrides
        protected override IViewRepresentation CreateViewRepresentation(IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ILinearVentilationEquipment>> objectData, IDataCacheEntry<ISpaceDwgViewData> viewData, IDataCacheEntry<IProductInstanceData> parentProductInstanceData, IConcurrentRepresentationFactory representationFactory, RepresentationCreationContext creationContext) 
        {
            Guard.ThrowIf.Argument.IsNull(viewData, nameof(viewData));
            Guard.ThrowIf.Argument.IsNull(objectData, nameof(objectData));
            // A new view is made per call; a null entry throws before construction.
            return new LinearVentilationEquipmentViewRepresentation(_eventPublisher, objectData, viewData);
        }
        #endregion
    }
}
