/*
 * Converts the data provider's vertical alignment value into the CAD table's alignment value
 * through a single switch expression.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives.Table;

namespace Eldeza.CadTableView;

internal static class TableVerticalAlignmentExtensions
{
    /// <summary>
    /// Any value outside the three named alignments throws.
    /// </summary>
    public static McTableVerticalAlignment ToCadAlignment(this TableVerticalAlignment alignment)
    {
        // Only the middle case changes name: Center becomes Middle, while Bottom and Top map to
        // the values of the same name.
        return alignment switch
        {
            TableVerticalAlignment.Bottom => McTableVerticalAlignment.Bottom,
            TableVerticalAlignment.Center => McTableVerticalAlignment.Middle,
            TableVerticalAlignment.Top => McTableVerticalAlignment.Top,
            _ => throw new ArgumentOutOfRangeException(nameof(alignment), alignment, null)
        };
    }
}
