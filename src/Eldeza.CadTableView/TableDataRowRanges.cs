/*
 * Splits the single data section of a rendered table into consecutive row ranges that vertical
 * merged regions keep together. A range is either one row or every row reached by a chain of
 * merged regions that starts in it. Together the ranges cover every row of the data section
 * exactly once.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.TableView.Render;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadTableView;

internal static class TableDataRowRanges
{
    public static ConstantList<TableRowRange> Find(
        ConstantList<TableRenderSection> sections)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(sections.IsValid, nameof(sections));

        // With no data section, the result is an empty list.
        if (!TryFindDataSection(sections, out int dataSectionIndex))
            return ConstantList<TableRowRange>.Empty;

        var dataSection = sections[dataSectionIndex];
        var ranges = ConstantList.CreateBuilder<TableRowRange>(0);
        int rowIndex = 0;
        while (rowIndex < dataSection.Rows.Count)
        {
            int lastRowIndex = LastRowUnderVerticalMerges(
                dataSection.MergedRegions,
                rowIndex);
            ranges.Add(new(dataSectionIndex, rowIndex, lastRowIndex));
            // lastRowIndex is never below rowIndex, so every pass moves forward by at least one
            // row and the loop ends.
            rowIndex = lastRowIndex + 1;
        }

        return ranges.MoveToConstant();
    }

    [Localizable(false)]
    private static bool TryFindDataSection(
        ConstantList<TableRenderSection> sections,
        out int dataSectionIndex)
    {
        dataSectionIndex = 0;
        bool found = false;
        for (int i = 0; i < sections.Count; ++i)
        {
            if (sections[i].Kind != TableSectionKind.Data)
                continue;

            // A second Data section throws ArgumentException instead of choosing one of them.
            if (found)
                throw new ArgumentException("Structure must contain at most one data section", nameof(sections));

            dataSectionIndex = i;
            found = true;
        }

        return found;
    }

    private static int LastRowUnderVerticalMerges(
        ConstantList<TableRenderMergedRegion> mergedRegions,
        int firstRowIndex)
    {
        int lastRowIndex = firstRowIndex;
        bool changed;
        // Repeats until a full pass extends nothing. For regions covering rows 2 to 3 and 3 to 5,
        // starting at 2: the first region raises the end to 3, then the second raises it to 5, and
        // the next pass changes nothing, so 5 is returned.
        do
        {
            changed = false;
            foreach (var region in mergedRegions)
            {
                // A region starting above firstRowIndex would already have pulled an earlier range
                // down to its bottom, so it is skipped here. Regions starting below the current
                // end, or ending within it, cannot extend the range.
                if (region.Top < firstRowIndex
                    || region.Top > lastRowIndex
                    || region.Bottom <= lastRowIndex)
                {
                    continue;
                }

                lastRowIndex = region.Bottom;
                changed = true;
            }
        }
        while (changed);

        return lastRowIndex;
    }
}
