namespace Eldeza.TableView.Visualization.Implementation.TreeItems;

/// <summary>
/// Checks the columns, column reflections and group reflections of the table view profile
/// editor's tree.
/// </summary>
internal interface IConcurrentTreeItemValidator
{
    bool DoesColumnHaveErrors(TableViewColumnTreeItem columnItem, out string error);

    bool DoesReflectionHaveErrors(TableViewColumnReflectionTreeItem reflectionItem, out string error);

    bool DoesGroupReflectionHaveErrors(TableViewGroupReflectionTreeItem groupReflectionItem, out string error);
}
