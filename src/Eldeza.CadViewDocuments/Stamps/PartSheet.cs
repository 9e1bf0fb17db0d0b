/*
 * Base for part sheets of a given format. Derived records decide how a frame sheet and a placement
 * matrix follow from a page placement and the part table origin.
 */
namespace Eldeza.CadViewDocuments.Stamps;

using Prisarix.Common.ValueObjects.Common;

internal abstract record PartSheet(
    StampSheetFormat Format
) {
    public abstract StampPartSheet FrameSheetOf(
        StampSheetArea area,
        Position3D partTableOrigin,
        TablePagePlacement pagePlacement
    );

    public abstract TransformationMatrix PlacementAt(
        Position2D pageOrigin,
        Position3D partTableOrigin,
        TablePagePlacement pagePlacement
    );
}
