/*
 * Provides the container used at every level of the multi-select tree, with its own IsSelectedEx
 * mark kept apart from WPF's IsSelected. The owning MultiSelectTreeView sets the mark and handles
 * left presses. The container itself only resyncs the mark from the tree's published SelectedItems
 * when its header changes, and it finds the tree by climbing its ItemsControl owners.
 */
namespace Eldeza.WPF.Controls.MultiSelectTreeView;

using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;

public sealed class MultiSelectTreeViewItem : TreeViewItem
{
    public MultiSelectTreeViewItem()
    {
    }

    public static readonly DependencyProperty IsSelectedExProperty = DependencyProperty.Register(
        nameof(IsSelectedEx), typeof(bool), typeof(MultiSelectTreeViewItem), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public bool IsSelectedEx
    {
        get => (bool)GetValue(IsSelectedExProperty);
        set => SetValue(IsSelectedExProperty, value);
    }

    protected override void OnHeaderChanged(object oldHeader, object newHeader)
    {
        var parentTreeView = GetParentTreeView();
        // Without a parent tree the mark is reset to false.
        IsSelectedEx = parentTreeView?.SelectedItems.Contains(newHeader) ?? false;
        base.OnHeaderChanged(oldHeader, newHeader);
    }

    /// <summary>
    /// The base handler is skipped and the event is left unhandled, so the press bubbles up to
    /// MultiSelectTreeView.OnMouseLeftButtonDown.
    /// </summary>
    protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
    {
        // will be handled by the parent tree view
    }

    protected override DependencyObject GetContainerForItemOverride()
    {
        // Nested children get the same container type, so the tree's traversal finds them at any
        // depth.
        return new MultiSelectTreeViewItem();
    }

    protected override bool IsItemItsOwnContainerOverride(object item)
    {
        return item is MultiSelectTreeViewItem;
    }

    protected override AutomationPeer? OnCreateAutomationPeer()
    {
        if (UiAutomationSettingsState.IsAutomationDisabled)
        {
            return null;
        }

        return new MultiSelectTreeViewItemAutomationPeer(this);
    }

    /// <summary>
    /// Climbs through the ItemsControl owners and returns null when the chain ends without reaching
    /// a MultiSelectTreeView.
    /// </summary>
    internal MultiSelectTreeView? GetParentTreeView()
    {
        DependencyObject? itemsControl = ItemsControl.ItemsControlFromItemContainer(this);

        while (itemsControl != null)
        {
            if (itemsControl is MultiSelectTreeView treeView)
            {
                return treeView;
            }

            itemsControl = ItemsControl.ItemsControlFromItemContainer(itemsControl);
        }

        return null;
    }
}
