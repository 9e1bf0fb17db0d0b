/*
 * Stamp sheets for a stamp that has no sheets. Cutting always succeeds with the empty cut and
 * reads none of its arguments. Layout cutting passes the empty layout to the cutting object and
 * returns that object's status.
 */
namespace Eldeza.CadViewDocuments.Stamps;

using Eldeza.CadViewEntities;
using Eldeza.Editor.Basic.Events.Documentation;
using System.Diagnostics.CodeAnalysis;
using static Guard.ThrowIf;

internal sealed record NoStampSheets : StampSheets {
    public override bool TryCut(
        ITableInStampSheetCutting cutting,
        CadController cadController,
        TableInStampSettings settings,
        [MaybeNullWhen(false)] out TableInStampCut cut
    ) {
        cut = TableInStampCut.Empty;
        return true;
    }

    public override TableInStampCutStatus CutLayout(ITableInStampLayoutCutting cutting) {
        Argument.IsNull(cutting, nameof(cutting));

        return cutting.PutLayout(TableInStampCutLayout.Empty);
    }
}
