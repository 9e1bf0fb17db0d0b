using System.Windows;
using Eldeza.TableView.Visualization.Implementation.TreeItems;

namespace Eldeza.TableView.Visualization.Implementation;

/// <summary>
/// Edits the shape and structure of a table view profile's tree: columns with their reflections in every group,
/// groups, inner groups and filters.
/// </summary>
internal interface IConcurrentTableViewShapeController
{
    /// <summary>
    /// Adds a column to the shape and its reflection to every group.
    /// </summary>
    void AddColumn(TableShapeTreeItem shapeTreeItem);

    /// <summary>
    /// Removes a column and its reflection from every group.
    /// </summary>
    void RemoveColumn(TableViewColumnTreeItem item);

    /// <summary>
    /// Moves a column and its reflections one place up.
    /// </summary>
    void UpColumn(TableViewColumnTreeItem item);

    /// <summary>
    /// Moves a column and its reflections one place down.
    /// </summary>
    void DownColumn(TableViewColumnTreeItem item);

    /// <summary>
    /// Adds an inner group to a group, moving the group's filters to it once the user agrees.
    /// </summary>
    void AddInnerGroup(TableViewConsiderableGroupTreeItem item, Window? parentWindow);

    /// <summary>
    /// Adds a top-level group to the structure.
    /// </summary>
    void AddGroup(TableStructureTreeItem item);

    /// <summary>
    /// Adds the structure's content-control group unless it has one.
    /// </summary>
    void AddContentControlGroupIfNeeded(TableStructureTreeItem tableStructureTreeItem);

    /// <summary>
    /// Removes a group.
    /// </summary>
    void RemoveGroup(TableViewConsiderableGroupTreeItem groupItem, Window? parentWindow);

    /// <summary>
    /// Whether a group is not the first among its siblings.
    /// </summary>
    bool CanUpGroup(TableViewConsiderableGroupTreeItem groupItem);

    /// <summary>
    /// Whether a group is not the last among its siblings.
    /// </summary>
    bool CanDownGroup(TableViewConsiderableGroupTreeItem groupItem);

    /// <summary>
    /// Moves a group one place up among its siblings.
    /// </summary>
    void UpGroup(TableViewConsiderableGroupTreeItem groupItem);

    /// <summary>
    /// Moves a group one place down among its siblings.
    /// </summary>
    void DownGroup(TableViewConsiderableGroupTreeItem groupItem);

    /// <summary>
    /// Removes a filter from its group or aggregating property filter.
    /// </summary>
    void RemoveFilter(TableViewFilterTreeItem filterItem);

    /// <summary>
    /// Asks the user for a family and adds its filter sub-tree to a filter.
    /// </summary>
    void AddFamilyFilter(TableViewFilterTreeItem item, Window? parentWindow);
}
