using System.Windows;
using Eldeza.TableView.Visualization.Implementation.TreeItems;

namespace Eldeza.TableView.Visualization.Implementation;

/// <summary>
/// Copies a group's output data, a filter or a group of the table view profile editor's tree and
/// pastes it elsewhere in the tree.
/// </summary>
internal interface ITableViewStructureCopier
{
    bool CanCopyGroupReflection(TableViewGroupReflectionTreeItem groupReflectionTreeItem);

    void CopyGroupReflection(TableViewGroupReflectionTreeItem groupReflectionTreeItem);

    bool CanPasteGroupReflection();

    void PasteGroupReflection(TableViewGroupReflectionTreeItem destination, Window? parentWindow);

    bool CanCopyFilter(TableViewFilterTreeItem filterItem);

    void CopyFilter(TableViewFilterTreeItem filterItem);

    bool CanPasteFilter(TableViewGroupTreeItemBase destination);

    void PasteFilter(TableViewGroupTreeItemBase destination);

    bool CanCopyGroup(TableViewGroupTreeItemBase groupItem);

    void CopyGroup(TableViewGroupTreeItemBase groupItem);

    bool CanPasteGroup();

    void PasteGroup(TableStructureTreeItem destination);

    void PasteInnerGroup(TableViewConsiderableGroupTreeItem destination, Window? parentWindow);

    /// <summary>
    /// Points the copied items at the ids the saved profile gave them.
    /// </summary>
    void UpdateBuffers(TableViewTranslationMap translatingMap);
}
