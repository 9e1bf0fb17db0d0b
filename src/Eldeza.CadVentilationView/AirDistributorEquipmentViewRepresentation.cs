/*
 * Gives air distributors their one-point view. The one-point base is built with the same event
 * publisher, data cache entries and sphere tessellator and does the shared work. This class only
 * tells the base which diameter to use, and it reads that diameter from the equipment itself.
 */
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadVentilationView
{
    internal sealed class AirDistributorEquipmentViewRepresentation : VentilationEquipmentWithOnePointViewRepresentation<IAirDistributorEquipment>
    {
        public AirDistributorEquipmentViewRepresentation(IConcurrentEventPublisher eventPublisher, IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<IAirDistributorEquipment>> dataCache, IDataCacheEntry<ISpaceDwgViewData> dwgViewData, ISphereTessellator sphereTessellator) 
            : base(eventPublisher, dataCache, dwgViewData, sphereTessellator)
        {
            // Each argument is checked again here, after the base constructor has already run with
            // it; a null one throws an argument exception.
            Guard.ThrowIf.Argument.IsNull(sphereTessellator, nameof(sphereTessellator));
            Guard.ThrowIf.Argument.IsNull(dwgViewData, nameof(dwgViewData));
            Guard.ThrowIf.Argument.IsNull(dataCache, nameof(dataCache));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }

        #region Methods
        /// <summary>
        /// Returns the equipment's own EquivalentDiameter unchanged; a null equipment throws before
        /// the property is read.
        /// </summary>
        protected override Length GetEquivalentDiameter(IAirDistributorEquipment equipment)
        {
            Guard.ThrowIf.Argument.IsNull(equipment, nameof(equipment));
            return equipment.EquivalentDiameter;
        }
        #endregion
    }
}
