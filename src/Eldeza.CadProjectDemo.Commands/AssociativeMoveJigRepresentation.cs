/*
 * Temporary view representation drawn while the move point is picked. It holds the space view data
 * entry, a start point fixed at creation and an end point that can change between redraws, and
 * draws a straight line between the two points once both are set.
 */
namespace Eldeza.CadProjectDemo.Commands;

using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.CustomObjects;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.TemporaryEntity;

internal sealed class AssociativeMoveJigRepresentation : ITemporaryViewRepresentation
{
    public AssociativeMoveJigRepresentation(IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
    {
        Guard.ThrowIf.Argument.IsNull(dwgViewDataEntry, nameof(dwgViewDataEntry));

        DwgViewDataEntry = dwgViewDataEntry;
    }

    public IDataCacheEntry<ISpaceDwgViewData> DwgViewDataEntry { get; }

    /// <summary>
    /// init-only, so the start stays fixed for the representation's lifetime, while EndPoint has a
    /// setter and can be updated as the cursor moves.
    /// </summary>
    public Position3D? StartPoint { get; init; }

    public Position3D? EndPoint { get; set; }

    public void SubWorldDraw(Eldeza.CadViewEntities.IGiWorldDraw worldDraw, EntityController entityController)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));

        // Nothing is drawn until both points are present; the line uses the Z axis as its normal.
        if (StartPoint is not null && EndPoint is not null)
        {
            worldDraw.Geometry().Line(StartPoint.Value, EndPoint.Value, Vector3.ZAxis);
        }
    }
}
