/*
 * Two-point representation for fixtures ventilation equipment. It adds only the type argument and
 * null checks, so fixtures are drawn as the line between the two Points. The null checks run after
 * the base constructor has already received the same arguments.
 */
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.VentilationData;

namespace Eldeza.CadVentilationView;

internal sealed class VentilationFixturesViewRepresentation : VentilationEquipmentWithTwoPointsViewRepresentation<IFixturesVentilationEquipment>
{
    public VentilationFixturesViewRepresentation(IConcurrentEventPublisher eventPublisher, IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<IFixturesVentilationEquipment>> dataCache, IDataCacheEntry<ISpaceDwgViewData> dwgViewData) : base(eventPublisher, dataCache, dwgViewData)
    {
        Guard.ThrowIf.Argument.IsNull(dwgViewData);
        Guard.ThrowIf.Argument.IsNull(dataCache);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }
}
