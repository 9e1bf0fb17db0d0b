using System;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Specification.Visualization.ViewModel;

/// <summary>
/// Аргументы обновления таблицы спецификации внутри ее визуализации.
/// </summary>
public sealed class TableUpdatedEventArgs : EventArgs
{
    /// <summary>
    /// Инициализирует объект параметрами по умолчанию.
    /// </summary>
    /// <param name="rowToSelect">Список номеров строк, которые следует выделить в таблице спецификации.</param>
    public TableUpdatedEventArgs(ConstantList<int> rowToSelect)
    {
        // Rejects a default-constructed ConstantList, whose IsValid is false; an initialized but
        // empty list is accepted and means no rows are selected.
        Guard.ThrowIf.Argument.IsStructNotInitialized(rowToSelect.IsValid, nameof(rowToSelect));
        // Holds row numbers in the refreshed table, not item identifiers, so they apply only to
        // the table as it stands after this update.
        RowToSelect = rowToSelect;
    }

    /// <summary>
    /// Определяет список номеров строк, которые следует выделить в таблице спецификации.
    /// </summary>
    public ConstantList<int> RowToSelect { get; }
}
