/*
 * Maps the four CAD cell value types (decimal, currency, percentage and scientific) to their table
 * counterparts. Any other enum value throws, which makes ConvertValueFormat, and with it the whole
 * cell style, fail.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives.Table;

namespace Eldeza.CadTableView;

internal static class McTableCellValueTypeExtensions
{
    public static TableCellValueType ToTableCellValueType(this McTableCellValueType valueType)
    {
        TableCellValueType result = valueType switch
        {
            McTableCellValueType.Decimal => TableCellValueType.Decimal,
            McTableCellValueType.Currency => TableCellValueType.Currency,
            McTableCellValueType.Percentage => TableCellValueType.Percentage,
            McTableCellValueType.Scientific => TableCellValueType.Scientific,
            _ => throw new ArgumentOutOfRangeException(nameof(valueType), valueType, null),
        };

        return result;
    }
}
