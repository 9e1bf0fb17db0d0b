/*
 * Translates the CAD horizontal cell alignment to the table model. Left, Center and Right map
 * one-to-one, and any other value throws ArgumentOutOfRangeException, which aborts building the
 * cell style.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives.Table;

namespace Eldeza.CadTableView;

internal static class McTableHorizontalAlignmentExtensions
{
    public static TableHorizontalAlignment ToTableAlignment(this McTableHorizontalAlignment alignment)
    {
        TableHorizontalAlignment result = alignment switch
        {
            McTableHorizontalAlignment.Left => TableHorizontalAlignment.Left,
            McTableHorizontalAlignment.Center => TableHorizontalAlignment.Center,
            McTableHorizontalAlignment.Right => TableHorizontalAlignment.Right,
            _ => throw new ArgumentOutOfRangeException(nameof(alignment), alignment, null),
        };

        return result;
    }
}
