/*
 * A child tree item's own error marks its parent. The parent then reports the ChildrenHaveErrors
 * text while the child keeps its own message, and clearing the child's error clears the parent.
 */
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.TemplateConfigurationTreeView.Resources;
using Eldeza.Windows.Input.TreeViewItem;
using Xunit;

namespace Eldeza.Tests;

public sealed class TemplateConfigurationTreeViewTests
{
    [Fact]
    public void ChildError_MarksItsParent_UntilTheChildIsMended()
    {
        var parent = new Item(null);
        var child = new Item(parent);
        // The parent is passed both to the child's constructor and through AddItem, so the two are
        // linked in both directions before any error is set.
        parent.AddItem(child);

        child.SetError("wrong mask");

        Assert.True(parent.HasError);
        Assert.Equal(Strings.ChildrenHaveErrors, parent.Error);
        Assert.Equal("wrong mask", child.Error);

        child.SetError(null);

        Assert.False(parent.HasError);
    }

    private sealed class Item(ITemplateConfigurationTreeViewItem? parent)
        : TemplateConfigurationTreeViewItemBase<FilteringTreeViewItemNode>("item", parent)
    {
        /// <summary>
        /// Exposes the protected OwnError setter so the test can set a child's error and clear it
        /// with null.
        /// </summary>
        public void SetError(string? error) => OwnError = error;
    }
}
