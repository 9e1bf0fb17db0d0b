/*
 * Stamp part sheet whose tables start at a fixed page origin: each slot it returns pairs the
 * requested maximum height with the origin set at construction.
 */
namespace Eldeza.CadViewDocuments.Stamps;

using Prisarix.Common.ValueObjects.Common;
using static Guard.ThrowIf;

public sealed record FixedStampPartSheet : StampPartSheet {
    private readonly Position2D _pageOrigin;

    public FixedStampPartSheet(
        StampSheetArea area,
        Position2D pageOrigin
    ) : base(area) {
        Argument.IsNull(area, nameof(area));

        _pageOrigin = pageOrigin;
    }

    public override TablePageSlot SlotOf(
        Distance maxHeight
    ) {
        return new FixedPageSlot(
            maxHeight,
            _pageOrigin
        );
    }
}
