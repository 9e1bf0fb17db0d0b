/*
 * When the attached CheckBox is clicked, focuses the nearest MultiSelectTreeViewItem that encloses
 * it, if there is one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Eldeza.WPF.Controls.MultiSelectTreeView;
using Eldeza.Windows.Input.Extensions;

namespace Eldeza.WPF.Controls.Behaviors;

public sealed class SelectItemOnCheckboxClickBehavior : Behavior<CheckBox>
{
    protected override void OnAttached()
    {
        AssociatedObject.Click += OnAssociatedObjectOnMouseLeftButtonUp;
    }

    protected override void OnDetaching()
    {
        AssociatedObject.Click -= OnAssociatedObjectOnMouseLeftButtonUp;
    }

    private void OnAssociatedObjectOnMouseLeftButtonUp(object sender, RoutedEventArgs b)
    {
        // The search starts from the CheckBox itself rather than the sender. The handler is hooked
        // to Click, which also fires on keyboard activation, and the event is left unhandled.
        if (((DependencyObject)AssociatedObject).TryGetParentOfType<MultiSelectTreeViewItem>(out var multiSelectTreeViewItem))
        {
            multiSelectTreeViewItem.Focus();
        }
    }
}
