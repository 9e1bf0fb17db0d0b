using Eldeza.TableView.Render;

namespace Eldeza.CadTableView;

/// <summary>
/// Provides helper methods for table render merged regions.
/// </summary>
internal static class TableRenderMergedRegionExtensions
{
    /// <summary>
    /// A region is a struct, so shifting works on a copy and the original stays unchanged.
    /// </summary>
    extension(TableRenderMergedRegion region)
    {
        /// <summary>
        /// Returns a copy of the region whose row bounds are shifted by <paramref name="rowShift"/>.
        /// </summary>
        /// <param name="rowShift">The vertical shift to apply; negative values shift upward.</param>
        public TableRenderMergedRegion ShiftRows(int rowShift)
        {
            TableRenderMergedRegion result = region;

            // Both bounds move by the same amount, so the region keeps its height. For example,
            // rows 5..7 shifted by -5 become rows 0..2.
            result = result with { Top = region.Top + rowShift, Bottom = region.Bottom + rowShift };

            return result;
        }
    }
}
