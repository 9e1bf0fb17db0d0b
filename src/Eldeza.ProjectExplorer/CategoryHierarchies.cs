/*
 * Maps category hierarchies to the category and sort comparers that the project explorer tree uses
 * for products. Three fixed hierarchies act as defaults: one for products without a readable
 * hierarchy, one for deprecated products and one for documentation sets. Two lookup tables
 * override the general ProjectExplorerHierarchyTreeItemComparer. One is keyed by the whole
 * hierarchy and the other by folder category, and any key missing from both falls back to that
 * general comparer.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ProjectExplorer;

internal static class CategoryHierarchies
{
    internal static readonly CategoryHierarchy DefaultProductHierarchy =
        new(ConstantList.Create(BuiltInCategories.Components));

    internal static readonly CategoryHierarchy DefaultDeprecatedProductHierarchy =
        new(ConstantList.Create(BuiltInCategories.TrashCan));

    internal static readonly CategoryHierarchy DocumentationSetsHierarchy =
        new(ConstantList.Create(BuiltInCategories.DocumentationSets));

    /// <summary>
    /// Only the documentation sets hierarchy has its own comparer here, and lookups depend on
    /// CategoryHierarchy equality. Static field initializers run in textual order, so this one must
    /// stay below DocumentationSetsHierarchy; placed above it, the key would still be null.
    /// </summary>
    private static readonly ConstantDictionary<CategoryHierarchy, IComparer<CategorizedTreeItem>> ItemsComparers =
        ConstantDictionary.Create<CategoryHierarchy, IComparer<CategorizedTreeItem>>((DocumentationSetsHierarchy,
            DocumentationSubtypeThenPositionComparer.Instance));

    private static readonly
        ConstantDictionary<CategoryName, IComparer<CategorizedTreeItem>> FolderItemsComparers =
        ConstantDictionary.Create<CategoryName, IComparer<CategorizedTreeItem>>((BuiltInCategories.Constructions,
            ConstructionProductItemComparer.Instance));

    /// <summary>
    /// A hierarchy whose top level is not Template returns that top level. A Template hierarchy
    /// returns its second entry instead, so Template, Walls, Outer yields Walls. A Template
    /// hierarchy with only one entry falls back to BottomLevel().
    /// </summary>
    internal static CategoryName GetCategoryForProduct(CategoryHierarchy categoryHierarchy)
    {
        Guard.ThrowIf.Argument.IsNull(categoryHierarchy, nameof(categoryHierarchy));
        if (!categoryHierarchy.TopLevel().Equals(BuiltInCategories.Template))
        {
            return categoryHierarchy.TopLevel();
        }
        return categoryHierarchy.Hierarchy.Count > 1 ? categoryHierarchy.Hierarchy[1] : categoryHierarchy.BottomLevel();
    }

    internal static IComparer<CategorizedTreeItem> GetItemsComparerForProduct(CategoryHierarchy categoryHierarchy)
    {
        Guard.ThrowIf.Argument.IsNull(categoryHierarchy, nameof(categoryHierarchy));
        return ItemsComparers.TryGetValue(categoryHierarchy, out var comparer)
            ? comparer
            : ProjectExplorerHierarchyTreeItemComparer.Instance;
    }

    internal static IComparer<CategorizedTreeItem> GetItemsComparerForFoldersIn(CategoryName categoryName)
    {
        Guard.ThrowIf.Argument.IsNull(categoryName, nameof(categoryName));
        return FolderItemsComparers.TryGetValue(categoryName, out var comparer)
            ? comparer
            : ProjectExplorerHierarchyTreeItemComparer.Instance;
    }

    internal static bool IsDocumentationSet(CategoryHierarchy categoryHierarchy)
    {
        Guard.ThrowIf.Argument.IsNull(categoryHierarchy, nameof(categoryHierarchy));

        return categoryHierarchy.Equals(DocumentationSetsHierarchy);
    }
}
