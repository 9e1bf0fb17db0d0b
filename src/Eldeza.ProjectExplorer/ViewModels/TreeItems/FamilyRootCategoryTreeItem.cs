/*
 * A root family category node whose child categories keep the order of the items list it was
 * given. Each child's name is mapped to its index in the list, and that map is handed to
 * FamilyRootCategoryTreeItemComparer.
 */
using Eldeza.FamiliesExplorer;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems;

public sealed class FamilyRootCategoryTreeItem
    : FilteringSortedTreeListBoxItem<FamilyCategoryTreeItem>
{
    /// <summary>
    /// ToDictionary throws on duplicate child names, so every item in the list must have a distinct
    /// name.
    /// </summary>
    public FamilyRootCategoryTreeItem(FamilyCategory category,
                                      IReadOnlyList<FamilyCategoryTreeItem> items)
        : base(category.Name, items,
               new FamilyRootCategoryTreeItemComparer(
                       items.Select((item, index) => (Item: item, Index: index))
                               .ToDictionary(t => t.Item.Name.Text, t => t.Index)))
    {
        Guard.ThrowIf.Argument.IsNull(items);
        Guard.ThrowIf.Argument.IsNull(category);
    }

    /// <value>
    /// <see langword="false"/> since folder should not be highlighted in Family explorer.
    /// </value>
    /// <inheritdoc/>
    public override bool IsHighlighted => false;
}
