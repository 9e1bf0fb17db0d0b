#region

using Eldeza.TableView.Render;
using Prisarix.Collections.WriteProtected.Constant.List;

#endregion

namespace Eldeza.CadTableView;

/// <summary>
/// Represents a helper producing a render section from an inclusive row range of another section.
/// </summary>
internal static class TableRenderSectionSlicer
{
    /// <summary>
    /// Creates a render section containing the rows between the specified inclusive indices,
    /// with merged-region bounds remapped to the new zero-based row space.
    /// <para>Regions only partially overlapping the range are not expected here and are excluded.</para>
    /// </summary>
    /// <param name="section">The source render section.</param>
    /// <param name="firstRowIndex">The zero-based index of the first row to include.</param>
    /// <param name="lastRowIndex">The zero-based index of the last row to include.</param>
    /// <returns>The new render section.</returns>
    public static TableRenderSection Slice(TableRenderSection section, int firstRowIndex, int lastRowIndex)
    {
        Guard.ThrowIf.Argument.IsNull(section);

        // The range is inclusive, so rows 3..5 give a capacity of 3. The caller must keep the
        // indices in bounds and the first no greater than the last.
        ConstantList<TableRenderRow>.Builder rows = ConstantList.CreateBuilder<TableRenderRow>(
            lastRowIndex - firstRowIndex + 1);

        for (int i = firstRowIndex; i <= lastRowIndex; i++)
        {
            rows.Add(section.Rows[i]);
        }

        // A region that crosses the range boundary is dropped and not clipped, so its cells come
        // out unmerged in the slice.
        ConstantList<TableRenderMergedRegion>.Builder regions = ConstantList.CreateBuilder<TableRenderMergedRegion>(0);

        foreach (TableRenderMergedRegion region in section.MergedRegions)
        {
            // Only fully contained regions are kept and remapped.
            if (region.Top >= firstRowIndex && region.Bottom <= lastRowIndex)
            {
                // Bounds are moved into the zero-based row space of the slice, so for a slice
                // starting at row 4, a region on rows 4..6 becomes rows 0..2.
                regions.Add(region.ShiftRows(-firstRowIndex));
            }
        }

        return new TableRenderSection(section.Kind, rows.MoveToConstant(), regions.MoveToConstant());
    }
}
