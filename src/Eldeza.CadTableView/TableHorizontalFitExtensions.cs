using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives.Table;
using System;

namespace Eldeza.CadTableView;

/// <summary>
/// Conversion extensions of <see cref="TableHorizontalFit"/>.
/// </summary>
internal static class TableHorizontalFitExtensions
{
    /// <summary>
    /// Converts the cell <paramref name="fit"/> enumeration value to the horizontal fit enumeration value of the CAD
    /// platform.
    /// </summary>
    /// <param name="fit">The horizontal measurement limitation for the cell.</param>
    /// <returns>The horizontal measurement limitation of a content of the cell.</returns>
    /// <exception cref="ArgumentOutOfRangeException">
    /// Thrown when <paramref name="fit"/> is not a valid <see cref="TableHorizontalFit"/> value.
    /// </exception>
    public static McTableHorizontalFit ToCadFit(
        this TableHorizontalFit fit)
    {
        // Each fit value maps to a platform clipping mode; an undefined value throws instead of
        // falling back to a default.
        return fit switch
        {
            TableHorizontalFit.None => McTableHorizontalFit.None,

            TableHorizontalFit.Shrink => McTableHorizontalFit.Shrink,

            TableHorizontalFit.Wrap => McTableHorizontalFit.Wrap,

            _ => throw new ArgumentOutOfRangeException(nameof(fit), fit, null)
        };
    }
}
