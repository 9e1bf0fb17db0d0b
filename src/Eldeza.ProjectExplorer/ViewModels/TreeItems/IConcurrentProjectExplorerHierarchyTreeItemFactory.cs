using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems;

/// <summary>
/// Makes the category folders of the project's tree, expanded as the user left them.
/// </summary>
public interface IConcurrentProjectExplorerHierarchyTreeItemFactory
{
    /// <summary>
    /// Makes the folder of a category, under the folder whose tree item id is given (none for a top-level folder).
    /// </summary>
    ProjectExplorerHierarchyTreeItem Create(CategoryName categoryName, IComparer<CategorizedTreeItem> itemsComparer,
        string? parentTreeItemId);
}
