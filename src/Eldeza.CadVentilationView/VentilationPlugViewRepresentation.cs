/*
 * Sphere representation for plug ventilation equipment. The plug's EquivalentDiameter drives the
 * sphere size: the base class scales it to a radius and tessellates it on invalidation. For
 * example, a 0.2 m diameter gives a 0.01 m radius.
 */
using Eldeza.CadViewDocuments;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadVentilationView;

internal sealed class VentilationPlugViewRepresentation : VentilationEquipmentWithOnePointViewRepresentation<IPlugVentilationEquipment>
{
    public VentilationPlugViewRepresentation(IConcurrentEventPublisher eventPublisher, IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<IPlugVentilationEquipment>> dataCache, IDataCacheEntry<ISpaceDwgViewData> dwgViewData, ISphereTessellator sphereTessellator) : base(eventPublisher, dataCache, dwgViewData, sphereTessellator)
    {
        Guard.ThrowIf.Argument.IsNull(sphereTessellator);
        Guard.ThrowIf.Argument.IsNull(dwgViewData);
        Guard.ThrowIf.Argument.IsNull(dataCache);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }

    /// <summary>
    /// Called from the base invalidation step; the value is returned as stored, and the scaling is
    /// left to the base.
    /// </summary>
    protected override Length GetEquivalentDiameter(IPlugVentilationEquipment equipment)
    {
        Guard.ThrowIf.Argument.IsNull(equipment);

        return equipment.EquivalentDiameter;
    }
}
