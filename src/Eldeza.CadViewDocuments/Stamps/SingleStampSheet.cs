using System.Diagnostics.CodeAnalysis;
using Eldeza.CadViewEntities;

using Eldeza.Editor.Basic.Events.Documentation;

using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.CadViewDocuments.Stamps;

internal sealed record SingleStampSheet(StampFrameFormat FrameFormat)
    : StampSheets
{
    /// <summary>
    ///     Lee el cuadro interior de la página y coloca la tabla alineada con su esquina superior izquierda.
    ///     Si aún no hay cuadro, devuelve un corte vacío; devuelve <c>false</c> si no se puede preparar el bloque de la tabla.
    /// </summary>
    public override bool TryCut(ITableInStampSheetCutting cutting, CadController cadController, TableInStampSettings settings, [MaybeNullWhen(false)] out TableInStampCut cut)
    {
        Guard.ThrowIf.Argument.IsNull(cutting);
        Guard.ThrowIf.Argument.IsNull(settings);

        // A page with no inner frame yet is not a failure: it yields an empty cut and reports
        // success, so callers only see false when the table block cannot be prepared.
        if(!cutting.TryReadInnerFrame(cadController, FrameFormat, out InnerFrame frame))
        {
            cut = TableInStampCut.Empty;
            return true;
        }

        // A single page never splits its table, so the block is always prepared with NotSplit.
        if(!cutting.TryPrepareBlock(cadController, TablePaging.NotSplit, out TableBlock block))
        {
            cut = null;
            return false;
        }

        // The table origin is derived from the frame's top-left corner, and the cut carries no
        // layout because there is only one page.
        cut = TableInStampCut.Of(block.Block, settings.TableOriginAt(frame.TopLeft), TableInStampCutLayout.Empty);

        return true;
    }

    /// <summary>
    ///     Página única: el corte no aporta maquetación, por eso se describe vacío.
    /// </summary>
    public override TableInStampCutStatus CutLayout(ITableInStampLayoutCutting cutting)
    {
        Guard.ThrowIf.Argument.IsNull(cutting);

        return cutting.PutLayout(TableInStampCutLayout.Empty);
    }
}
