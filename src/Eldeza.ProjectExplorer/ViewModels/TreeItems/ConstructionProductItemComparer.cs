/*
 * Orders items in a construction category: folders come before non-folders, and product items are
 * ordered by construction number, then by name. Both comparisons use natural, case-insensitive
 * ordering. All other pairs, null items and exact ties are left to the general hierarchy comparer.
 */
using Eldeza.Windows.Input;
using NaturalSort.Extension;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems;

/// <summary>
/// Folder items are first, folderless items are last.
/// Within each part, constructions are sorted by number first, then by name.
/// </summary>
internal sealed class ConstructionProductItemComparer : IComparer<CategorizedTreeItem>
{
    /// <summary>
    /// Shared single instance; the constructor is private.
    /// </summary>
    internal static readonly ConstructionProductItemComparer Instance = new();

    private static readonly IComparer<CategorizedTreeItem> DefaultComparer
        = ProjectExplorerHierarchyTreeItemComparer.Instance;

    private static readonly NaturalSortComparer NaturalSortComparer
        = new(StringComparison.OrdinalIgnoreCase);

    private ConstructionProductItemComparer() { }

    /// <inheritdoc/>
    public int Compare(CategorizedTreeItem? left, CategorizedTreeItem? right)
    {
        if (left is null || right is null)
        {
            return DefaultComparer.Compare(left, right);
        }
        if (left.IsFolder != right.IsFolder)
        {
            // A folder always sorts before a non-folder, whatever their names.
            return left.IsFolder ? -1 : 1;
        }
        // Only pairs where both sides are product items use construction ordering; mixed pairs go
        // to the default comparer.
        return (left, right) switch
        {
            (ProductItem leftConstruction, ProductItem rightConstruction) =>
                CompareConstructions(leftConstruction, rightConstruction),
            _ => DefaultComparer.Compare(left, right)
        };
    }

    private static int CompareConstructions(ProductItem left, ProductItem right)
    {
        var numberComparison = CompareNumbers(GetNumber(left), GetNumber(right));
        if (numberComparison != 0)
        {
            return numberComparison;
        }
        var nameComparison = NaturalSortComparer.Compare(GetName(left), GetName(right));
        return nameComparison != 0
                ? nameComparison
                : DefaultComparer.Compare(left, right);
    }

    /// <summary>
    /// Blank numbers sort after present ones, so "10" vs "" gives -1; two present numbers compare
    /// naturally, so "2" comes before "10".
    /// </summary>
    private static int CompareNumbers(string leftNumber, string rightNumber)
    {
        var leftMissing = string.IsNullOrWhiteSpace(leftNumber);
        var rightMissing = string.IsNullOrWhiteSpace(rightNumber);
        if (leftMissing != rightMissing)
        {
            return leftMissing ? 1 : -1;
        }
        return leftMissing
                ? 0
                : NaturalSortComparer.Compare(leftNumber, rightNumber);
    }

    private static string GetNumber(ProductItem construction)
    {
        // Without construction data the number is empty, which puts the item last.
        return construction.ConstructionData?.Number ?? string.Empty;
    }

    private static string GetName(ProductItem construction)
    {
        return construction.ConstructionData?.Name ?? construction.Name.Text;
    }
}
