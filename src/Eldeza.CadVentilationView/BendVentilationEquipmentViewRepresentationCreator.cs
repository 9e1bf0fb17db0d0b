/*
 * Creates bend views. The container supplies one event publisher, and each
 * CreateViewRepresentation call checks the object and view cache entries and wraps them with that
 * publisher in a new bend view, whose arc points come from the bend's own angle and rounding
 * radius.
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
    internal sealed class BendVentilationEquipmentViewRepresentationCreator : RepresentationCreator<ISpaceDwgViewData, IDrawableFamilyDataDefinedByFacade<IDuctBendVentilationEquipment>>
    {
        /// <summary>
        /// Shared by all bend views this creator builds.
        /// </summary>
        private readonly IConcurrentEventPublisher _eventPublisher;

        public BendVentilationEquipmentViewRepresentationCreator(IConcurrentEventPublisher eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            _eventPublisher = eventPublisher;
        }

        #region Overrides
        protected override IViewRepresentation CreateViewRepresentation(IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<IDuctBendVentilationEquipment>> objectData, IDataCacheEntry<ISpaceDwgViewData> viewData, IDataCacheEntry<IProductInstanceData> parentProductInstanceData, IConcurrentRepresentationFactory representationFactory, RepresentationCreationContext creationContext) 
        {
            Guard.ThrowIf.Argument.IsNull(viewData, nameof(viewData));
            Guard.ThrowIf.Argument.IsNull(objectData, nameof(objectData));
            // A fresh view is made per call; a null entry throws here before any view exists.
            return new BendVentilationEquipmentViewRepresentation(_eventPublisher, objectData, viewData);
        }
        #endregion
    }
}
