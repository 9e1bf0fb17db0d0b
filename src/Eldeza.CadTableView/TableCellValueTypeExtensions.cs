/*
 * Maps each of the model's four cell value types to the CAD value type of the same name. Any other
 * value throws ArgumentOutOfRangeException.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives.Table;

namespace Eldeza.CadTableView;

internal static class TableCellValueTypeExtensions
{
    public static McTableCellValueType ToCadValueType(
        this TableCellValueType valueType)
        => valueType switch
        {
            TableCellValueType.Undefined => McTableCellValueType.Undefined,
            TableCellValueType.Text => McTableCellValueType.Text,
            TableCellValueType.Decimal => McTableCellValueType.Decimal,
            TableCellValueType.Long => McTableCellValueType.Long,
            _ => throw new ArgumentOutOfRangeException(nameof(valueType), valueType, null),
        };
}
