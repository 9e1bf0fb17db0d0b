namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Тип значения ячейки таблицы.
/// </summary>
public enum TableCellValueType
{
    Undefined,
    Text,
    Long,
    Decimal,
    Currency,
    Percentage,
    Scientific
}
