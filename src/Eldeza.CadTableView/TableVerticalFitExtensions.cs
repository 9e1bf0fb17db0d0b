/*
 * Maps each template vertical fit value to the CAD value of the same name and throws for any value
 * not listed.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives.Table;

namespace Eldeza.CadTableView;

internal static class TableVerticalFitExtensions
{
    public static McTableVerticalFit ToCadFit(this TableVerticalFit fit)
    {
        return fit switch
        {
            TableVerticalFit.None => McTableVerticalFit.None,
            TableVerticalFit.Shrink => McTableVerticalFit.Shrink,
            TableVerticalFit.Expand => McTableVerticalFit.Expand,
            TableVerticalFit.AddRows => McTableVerticalFit.AddRows,
            _ => throw new ArgumentOutOfRangeException(nameof(fit), fit, null)
        };
    }
}
