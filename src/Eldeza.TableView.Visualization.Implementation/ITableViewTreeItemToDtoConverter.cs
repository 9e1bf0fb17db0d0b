using Eldeza.TableView.Visualization.Implementation.TreeItems;

namespace Eldeza.TableView.Visualization.Implementation;

/// <summary>
/// Reads the table view profile, its groups, column reflections and filters back from the
/// editor's tree.
/// </summary>
internal interface ITableViewTreeItemToDtoConverter
{
    TableViewProfile CreateProfile(TableViewProfileRootTreeItem rootItem);

    TableViewGroup CreateGroup(TableViewGroupTreeItemBase groupItem);

    TableViewColumnReflection CreateColumnReflection(TableViewColumnReflectionTreeItem reflectionItem);

    TableViewFilter CreateFilter(TableViewFilterTreeItem filterItem);
}
