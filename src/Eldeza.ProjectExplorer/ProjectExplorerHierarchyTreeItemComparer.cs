/*
 * Orders categorized tree items by the project hierarchy category order. Because the constructor
 * is private, the shared Instance is the only object, and CategoryHierarchies uses it as its
 * fallback comparer.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProductCategorization.Ui;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ProjectExplorer;

internal sealed class ProjectExplorerHierarchyTreeItemComparer : CategorizedTreeItemComparer
{
    private ProjectExplorerHierarchyTreeItemComparer()
    {
    }

    protected override ConstantDictionary<CategoryName, int> CategoryOrder => ProjectHierarchyOrderProvider.ProjectHierarchyOrder;

    internal static readonly ProjectExplorerHierarchyTreeItemComparer Instance =
        new ProjectExplorerHierarchyTreeItemComparer();
}
