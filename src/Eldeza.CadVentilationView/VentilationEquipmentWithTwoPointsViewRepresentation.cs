using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadVentilationView;

/// <summary>
/// Draws two-point ventilation equipment as one straight line between the two entries of Points,
/// with Vector3.ZAxis passed as the third argument. Bounds come from the base class's box over
/// Points.
/// </summary>
internal abstract class
    VentilationEquipmentWithTwoPointsViewRepresentation<T> : VentilationEquipmentForCalculationsViewRepresentation<T> where T : class, ISpaceDrawable
{
    protected VentilationEquipmentWithTwoPointsViewRepresentation(IConcurrentEventPublisher eventPublisher, IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<T>> dataCache, IDataCacheEntry<ISpaceDwgViewData> dwgViewData) : base(eventPublisher, dataCache, dwgViewData)
    {
        Guard.ThrowIf.Argument.IsNull(dwgViewData);
        Guard.ThrowIf.Argument.IsNull(dataCache);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }

    protected override bool WorldDrawInner(IGiWorldDraw worldDraw, T familyData)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw);

        // If Points is null or holds any count other than two, nothing is drawn, but true is still
        // returned.
        if (Points?.Length is 2)
        {
            worldDraw.Geometry().Line(Points[0],
                Points[1], Vector3.ZAxis);
        }

        return true;
    }
}
