/*
 * Sorts family category items with a fixed table that maps a name to a rank; nulls sort first,
 * equal names tie, and otherwise the lower rank comes first.
 */
using Eldeza.Windows.Input;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems;

/// <summary>
/// Compare to CategoryFolder items, first compares the names.
/// If they differ - uses the provided priorities order.
/// </summary>
internal sealed class FamilyRootCategoryTreeItemComparer
    : IComparer<FamilyCategoryTreeItem>
{
    /// <summary>
    /// The table must hold the name of every item that gets compared; looking up a missing name
    /// throws.
    /// </summary>
    internal FamilyRootCategoryTreeItemComparer(IReadOnlyDictionary<string, int> order)
    {
        Guard.ThrowIf.Argument.IsNull(order);
        _order = order;
    }

    /// <inheritdoc/>
    public int Compare(FamilyCategoryTreeItem? left, FamilyCategoryTreeItem? right)
    {
        if (left is null && right is null)
        {
            return 0;
        }
        if (left is null)
        {
            return -1;
        }
        if (right is null)
        {
            return 1;
        }
        // Names are compared ordinally; with ranks A=0 and B=2, A comes before B. Equal ranks for
        // different names give -1, so their order depends on which side is left.
        return left.Name.Text.Equals(right.Name.Text, StringComparison.Ordinal)
                ? 0
                : _order[left.Name.Text] <= _order[right.Name.Text] ? -1 : 1;
    }

    private readonly IReadOnlyDictionary<string, int> _order;
}
