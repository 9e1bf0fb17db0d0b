using Eldeza.CadViewDocuments;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.VentilationData;

namespace Eldeza.CadVentilationView
{
    /// <summary>
    /// Straight duct view. All geometry comes from the two-point base class, and this class only
    /// checks its arguments.
    /// </summary>
    internal sealed class LinearVentilationEquipmentViewRepresentation : VentilationEquipmentWithTwoPointsViewRepresentation<ILinearVentilationEquipment>
    {
        public LinearVentilationEquipmentViewRepresentation(IConcurrentEventPublisher eventPublisher, IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ILinearVentilationEquipment>> dataCache, IDataCacheEntry<ISpaceDwgViewData> dwgViewData) 
            : base(eventPublisher, dataCache, dwgViewData)
        {
            Guard.ThrowIf.Argument.IsNull(dwgViewData, nameof(dwgViewData));
            Guard.ThrowIf.Argument.IsNull(dataCache, nameof(dataCache));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
    }
}
