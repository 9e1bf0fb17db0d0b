/*
 * Each time the attached context menu opens, calls Invalidate on the command of every item. Each
 * item is treated as a ContextMenuItemWithSubMenu, and an item whose Command is null is skipped.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Eldeza.Windows.Input.ContextMenu;
using Prisarix.Common.Guard;

namespace Eldeza.WPF.Controls.Behaviors;

public sealed class OpenContextMenuBehaviour : Behavior<System.Windows.Controls.ContextMenu>
{
    protected override void OnAttached()
    {
        AssociatedObject.Opened += OnOpenedContextMenu;
    }

    protected override void OnDetaching()
    {
        AssociatedObject.Opened -= OnOpenedContextMenu;
    }

    private void OnOpenedContextMenu(object sender, RoutedEventArgs e)
    {
        foreach(var item in ((System.Windows.Controls.ContextMenu)sender).Items)
        {
            // Every item must be a non-null ContextMenuItemWithSubMenu: the guard rejects a null
            // item, and an item of any other type fails the cast.
            ThrowIf.Variable.IsNull(item);

            ((ContextMenuItemWithSubMenu)item).Command?.Invalidate();
        }
    }
}
