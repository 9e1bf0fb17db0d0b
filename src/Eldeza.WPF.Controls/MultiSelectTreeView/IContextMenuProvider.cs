/*
 * Describes a source of context menu items that receives the current selection set through
 * Invalidate and raises property change notifications.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Eldeza.Windows.Input.ContextMenu;

namespace Eldeza.WPF.Controls.MultiSelectTreeView;

public interface IContextMenuProvider : INotifyPropertyChanged
{
    IReadOnlyList<ContextMenuItemWithSubMenu> ContextMenuItems { get; }

    void Invalidate(IReadOnlyList<object> selectionSet);
}
