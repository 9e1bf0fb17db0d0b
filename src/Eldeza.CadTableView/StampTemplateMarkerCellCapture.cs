/*
 * Scans every cell override in every section of a table template. For each override whose text
 * holds a bracketed positive number, it records the section, row and column together with that
 * number as a marker cell. Overrides without text or without a marker are skipped. Results keep
 * section order, then override order.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Tables;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadTableView;

public static class StampTemplateMarkerCellCapture
{
    public static ConstantList<StampTemplateMarkerCell> Capture(
        TableTemplate template)
    {
        Guard.ThrowIf.Argument.IsNull(template);

        var cells = ConstantList.CreateBuilder<StampTemplateMarkerCell>(0);
        for (int sectionIndex = 0; sectionIndex < template.Sections.Count; ++sectionIndex)
        {
            foreach (var cellOverride in template.Sections[sectionIndex].CellOverrides)
            {
                // Only the first valid marker in a text counts; a cell holding "(1) (2)" is
                // recorded once with 1.
                if (cellOverride.Text is not { } text
                    || !StampFieldMark.TryParseFirst(text, out int marker))
                {
                    continue;
                }

                cells.Add(new(
                    new(sectionIndex, cellOverride.RowIndex, cellOverride.ColumnIndex),
                    marker));
            }
        }

        return cells.MoveToConstant();
    }
}
