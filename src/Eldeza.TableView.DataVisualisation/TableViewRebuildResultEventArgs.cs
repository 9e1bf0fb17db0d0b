/*
 * Reports the outcome of one tagged table view rebuild and can be created only through two
 * factories. Built carries a profile and a built table with status Available. SourceNotFound
 * carries a removed or hidden status with no profile and a default build structure.
 * TryGetBuiltTable tells the two apart by whether a profile is stored.
 */
namespace Eldeza.TableView.DataVisualisation;

internal sealed class TableViewRebuildResultEventArgs : EventArgs
{
    private readonly TableViewProfile? _tableViewProfile;
    private readonly DataTableBuildStructure _dataTableBuildStructure;

    private TableViewRebuildResultEventArgs(TableViewRebuildTag tag, TableViewStatus status, TableViewProfile? tableViewProfile, DataTableBuildStructure dataTableBuildStructure)
    {
        Tag = tag;
        Status = status;
        _tableViewProfile = tableViewProfile;
        _dataTableBuildStructure = dataTableBuildStructure;
    }

    public static TableViewRebuildResultEventArgs Built
    (
        TableViewRebuildTag tag,
        TableViewProfile tableViewProfile,
        DataTableBuildStructure dataTableBuildStructure
    )
    {
        Guard.ThrowIf.Argument.IsNull(tableViewProfile);

        return new TableViewRebuildResultEventArgs(tag, TableViewStatus.Available, tableViewProfile, dataTableBuildStructure);
    }

    public static TableViewRebuildResultEventArgs SourceNotFound(TableViewRebuildTag tag, TableViewStatus status)
    {
        // Any other status, Available included, is rejected, so a result without a table cannot
        // claim to be available.
        Guard.ThrowIf.Precondition.Failed(status is TableViewStatus.RemovedBySourceModel or TableViewStatus.HiddenBySourceModel,
            "Source not found rebuild result requires a not found status.");

        return new TableViewRebuildResultEventArgs(tag, status, null, default);
    }

    public TableViewRebuildTag Tag { get; }

    public TableViewStatus Status { get; }

    public bool TryGetBuiltTable
    (
        [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out TableViewProfile tableViewProfile,
        out DataTableBuildStructure dataTableBuildStructure
    )
    {
        tableViewProfile = _tableViewProfile;
        dataTableBuildStructure = _dataTableBuildStructure;

        // When this returns false, the structure is the default value, so its tables must not be
        // used.
        return tableViewProfile is not null;
    }
}
