/*
 * Builds small trees from test nodes derived from the filtering list box item bases. It checks
 * that a FilteringTreeProvider's filter text narrows VisibleChildren while Children stays whole,
 * and that adding a grandchild under a child passed at construction raises the root's
 * structure-changed event once.
 */
using System.Collections.Generic;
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

        // "be" keeps "Beta" but not "Alpha", though "Beta" starts with a capital B.
        provider.Filter = "be";

        Assert.Equal(new[] { beta }, root.VisibleChildren);
        // Filtering leaves Children untouched, in insertion order.
        Assert.Equal(new[] { alpha, beta }, root.Children);
    }

    [Fact]
    public void A_child_added_below_a_child_given_at_construction_is_reported_by_the_root()
    {
        var child = new SortedNode("Child");
        var root = new SortedNode("Root", new[] { child });
        var reported = 0;
        root.TreeStructureChanged += (_, _) => reported++;

        // The grandchild goes under the child that was passed to the root's constructor, not one
        // added later.
        child.AddItem(new SortedNode("Grandchild"));

        Assert.Equal(1, reported);
    }

    /// <summary>
    /// Primary constructors pass the name, and the sorted node's optional items, straight to the
    /// base classes.
    /// </summary>
    private sealed class Node(string name) : FilteringTreeListBoxItem<Node>(name);

    private sealed class SortedNode(string name, IReadOnlyCollection<SortedNode>? items = null)
        : FilteringSortedTreeListBoxItem<SortedNode>(name, items);
}
