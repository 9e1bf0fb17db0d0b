/*
 * Translates the CAD horizontal fit mode (Fit, KeepWidth or IncreaseWidth) to the same-named table
 * fit. Any other value throws ArgumentOutOfRangeException rather than falling back to a default.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives.Table;

namespace Eldeza.CadTableView;

internal static class McTableHorizontalFitExtensions
{
    public static TableHorizontalFit ToTableFit(this McTableHorizontalFit fit)
    {
        TableHorizontalFit result = fit switch
        {
            McTableHorizontalFit.Fit => TableHorizontalFit.Fit,
            McTableHorizontalFit.KeepWidth => TableHorizontalFit.KeepWidth,
            McTableHorizontalFit.IncreaseWidth => TableHorizontalFit.IncreaseWidth,
            _ => throw new ArgumentOutOfRangeException(nameof(fit), fit, null),
        };

        return result;
    }
}
