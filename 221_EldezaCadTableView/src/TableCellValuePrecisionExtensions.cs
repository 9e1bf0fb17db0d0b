using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives.Table;

namespace Eldeza.CadTableView;

/// <summary>
/// Maps the model precision one to one onto the CAD engine precision.
/// </summary>
internal static class TableCellValuePrecisionExtensions
{
    /// <summary>
    /// A value outside the listed members throws instead of falling back to a default precision.
    /// </summary>
    public static McTableCellPrecision ToCadPrecision(
        this TableCellValuePrecision precision)
        => precision switch
        {
            TableCellValuePrecision.Default => McTableCellPrecision.Default,
            TableCellValuePrecision.Integer => McTableCellPrecision.Integer,
            TableCellValuePrecision.Decimal1 => McTableCellPrecision.Decimal1,
            TableCellValuePrecision.Decimal2 => McTableCellPrecision.Decimal2,
            TableCellValuePrecision.Decimal3 => McTableCellPrecision.Decimal3,
            TableCellValuePrecision.Decimal4 => McTableCellPrecision.Decimal4,
            TableCellValuePrecision.Decimal5 => McTableCellPrecision.Decimal5,
            TableCellValuePrecision.Decimal6 => McTableCellPrecision.Decimal6,
            TableCellValuePrecision.Decimal7 => McTableCellPrecision.Decimal7,
            TableCellValuePrecision.Decimal8 => McTableCellPrecision.Decimal8,
            TableCellValuePrecision.Decimal9 => McTableCellPrecision.Decimal9,
            _ => throw new ArgumentOutOfRangeException(nameof(precision), precision, null),
        };
}
