using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems;

/// <summary>
/// Opens or closes the project's tree items as the user left them, and keeps track of the user's changes.
/// </summary>
public interface IConcurrentTreeItemExpander
{
    /// <summary>
    /// Expands the item unless the user closed it, and follows its later changes.
    /// </summary>
    void SetupTreeItem(CategorizedTreeItem treeItem);

    /// <summary>
    /// Sets up each of the items as <see cref="SetupTreeItem"/> does.
    /// </summary>
    void SetupTreeItems(ReadOnlyList<CategorizedTreeItem> treeItems);
}
