/*
 * Auto-places a stamp table part on a sheet. Framing ignores the table origin and page placement
 * and always yields a flow part sheet over the given area. The placement transform comes entirely
 * from the page placement.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// Представляет страницу штампа, которая размещает часть таблицы штампа на листе.
/// </summary>
internal sealed record AutoPlacedPartSheet(StampSheetFormat Format) : PartSheet(Format)
{
    #region PartSheet implementation members

    public override StampPartSheet FrameSheetOf(StampSheetArea area, Position3D partTableOrigin,
        TablePagePlacement pagePlacement)
    {
        Guard.ThrowIf.Argument.IsNull(area);

        // The result depends only on the area, so the same area always gives an equivalent part
        // sheet.
        return new FlowStampPartSheet(area);
    }

    public override TransformationMatrix PlacementAt(Position2D pageOrigin, Position3D partTableOrigin,
        TablePagePlacement pagePlacement)
    {
        return pagePlacement.PartPlacementAt(pageOrigin, partTableOrigin);
    }

    #endregion
}
