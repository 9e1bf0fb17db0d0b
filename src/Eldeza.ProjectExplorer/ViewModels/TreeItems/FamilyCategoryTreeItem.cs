using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems;

/// <summary>
/// A category folder for families; it always starts without children or a comparer.
/// </summary>
public sealed class FamilyCategoryTreeItem
    : FilteringSortedTreeListBoxItem<FamilyTreeItem>
{
    public FamilyCategoryTreeItem(string name)
        : base(name, null, null)
    {
        Guard.ThrowIf.Argument.IsNull(name);
    }

    /// <value>
    /// <see langword="false"/> since folder should not be highlighted in Family explorer.
    /// </value>
    /// <inheritdoc/>
    public override bool IsHighlighted => false;
}
