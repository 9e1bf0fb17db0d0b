using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives.Table;
using Prisarix.Common.CodeConventions.Attributes;
using System;

namespace Eldeza.CadTableView;

/// <summary>
/// Conversion extensions of <see cref="TableHorizontalAlignment"/>.
/// </summary>
internal static class TableHorizontalAlignmentExtensions
{
    /// <summary>
    /// Converts the <paramref name="alignment"/> to the cell content alignment enumeration of the CAD platform.
    /// </summary>
    /// <param name="alignment">The aligment of the content of a cell in horizontal direction.</param>
    /// <returns>The horizontal alignment of the content of the cell on the CAD platform.</returns>
    /// <exception cref="ArgumentOutOfRangeException">
    /// Thrown when <paramref name="alignment"/> is not a valid <see cref="TableHorizontalAlignment"/> value.
    /// </exception>
    public static McTableHorizontalAlignment ToCadAlignment(this TableHorizontalAlignment alignment)
    {
        // Only the three named values are mapped; any other value, such as an undefined cast
        // integer, throws.
        return alignment switch
        {
            TableHorizontalAlignment.Left => McTableHorizontalAlignment.Left,

            TableHorizontalAlignment.Center => McTableHorizontalAlignment.Center,

            TableHorizontalAlignment.Right => McTableHorizontalAlignment.Right,

            _ => throw new ArgumentOutOfRangeException(nameof(alignment), alignment, null)
        };
    }
}
