namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Формат значения ячейки таблицы: тип значения, точность и показ конечных нулей.
/// </summary>
public readonly record struct TableCellValueFormat(TableCellValueType Type,
                                                   TableCellValuePrecision Precision,
                                                   bool ShowTrailingZeros);
