/*
 * Event data holding the row indexes to select. The constructor rejects a list whose IsValid flag
 * reports it as uninitialized.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.DataVisualisation;

public sealed class TableUpdatedEventArgs : EventArgs
{
    public TableUpdatedEventArgs(ConstantList<int> rowToSelect)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(rowToSelect.IsValid, nameof(rowToSelect));

        RowToSelect = rowToSelect;
    }

    public ConstantList<int> RowToSelect { get; }
}
