/*
 * Gives diffusers the two-point view. The constructor passes the event publisher and both cache
 * entries to the two-point base and checks each for null afterwards. The class adds no overrides,
 * so placing and drawing the points is left entirely to that base.
 */
using Eldeza.CadViewDocuments;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.VentilationData;

namespace Eldeza.CadVentilationView
{
    internal sealed class VentilationDiffuserViewRepresentation : VentilationEquipmentWithTwoPointsViewRepresentation<IDiffuserVentilationEquipment>
    {
        public VentilationDiffuserViewRepresentation(IConcurrentEventPublisher eventPublisher, IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<IDiffuserVentilationEquipment>> dataCache, IDataCacheEntry<ISpaceDwgViewData> dwgViewData) 
            : base(eventPublisher, dataCache, dwgViewData)
        {
            Guard.ThrowIf.Argument.IsNull(dwgViewData, nameof(dwgViewData));
            Guard.ThrowIf.Argument.IsNull(dataCache, nameof(dataCache));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
    }
}
