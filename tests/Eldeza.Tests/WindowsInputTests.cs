using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.Windows.Input.TreeViewItem.Filtering;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The tree filtering of Eldeza.Windows.Input, on the code paths that touch no WPF type.
/// </summary>
public sealed class WindowsInputTests
{
    [Fact]
    public void Typing_a_filter_leaves_visible_only_the_children_whose_name_holds_it()
    {
        var root = new Node("Root");
        var alpha = new Node("Alpha");
        var beta = new Node("Beta");
        root.AddItem(alpha);
        root.AddItem(beta);
        var provider = new FilteringTreeProvider<Node>();
        provider.SetTree(root);

        provider.Filter = "be";

        Assert.Equal(new[] { beta }, root.VisibleChildren);
        Assert.Equal(new[] { alpha, beta }, root.Children);
    }

    private sealed class Node(string name) : FilteringTreeListBoxItem<Node>(name);
}
