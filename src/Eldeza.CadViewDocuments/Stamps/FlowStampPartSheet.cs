/*
 * Stamp part sheet whose slots carry only the requested maximum height and no page origin, unlike
 * the fixed variant.
 */
namespace Eldeza.CadViewDocuments.Stamps;

using Prisarix.Common.ValueObjects.Common;
using static Guard.ThrowIf;

public sealed record FlowStampPartSheet : StampPartSheet {
    public FlowStampPartSheet(
        StampSheetArea area
    ) : base(area) {
        Argument.IsNull(area, nameof(area));
    }

    public override TablePageSlot SlotOf(
        Distance maxHeight
    ) {
        return new FlowPageSlot(
            maxHeight
        );
    }
}
