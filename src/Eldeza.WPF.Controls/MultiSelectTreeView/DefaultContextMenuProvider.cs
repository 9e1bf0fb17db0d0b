/*
 * Null-object context menu provider, reachable only through the shared Instance because the
 * constructor is private. It offers no menu items, ignores invalidation and discards
 * PropertyChanged subscriptions, so the event is never raised.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Eldeza.Windows.Input.ContextMenu;

namespace Eldeza.WPF.Controls.MultiSelectTreeView;

internal sealed class DefaultContextMenuProvider : IContextMenuProvider
{
    private DefaultContextMenuProvider() =>
        ContextMenuItems = Array.Empty<ContextMenuItemWithSubMenu>();

    public IReadOnlyList<ContextMenuItemWithSubMenu> ContextMenuItems
    {
        get;
    }

    public void Invalidate(IReadOnlyList<object> selectionSet) { }

    public event PropertyChangedEventHandler? PropertyChanged
    {
        add => _ = value;
        remove => _ = value;
    }

    internal static readonly IContextMenuProvider Instance = new DefaultContextMenuProvider();
}
