/*
 * Part sheet with a fixed transformation. Its placement ignores every argument and returns that
 * matrix. Its frame sheet pins the page origin that the page placement computes from that matrix
 * and the part table origin.
 */
namespace Eldeza.CadViewDocuments.Stamps;

using Prisarix.Common.ValueObjects.Common;
using static Guard.ThrowIf;

internal sealed record MovedPartSheet(
    StampSheetFormat Format,
    TransformationMatrix Placement
) : PartSheet(Format) {
    public override StampPartSheet FrameSheetOf(
        StampSheetArea area,
        Position3D partTableOrigin,
        TablePagePlacement pagePlacement
    ) {
        Argument.IsNull(area, nameof(area));

        return new FixedStampPartSheet(
            area,
            pagePlacement.PageOriginAt(
                Placement,
                partTableOrigin
            )
        );
    }

    public override TransformationMatrix PlacementAt(
        Position2D pageOrigin,
        Position3D partTableOrigin,
        TablePagePlacement pagePlacement
    ) {
        return Placement;
    }
}
