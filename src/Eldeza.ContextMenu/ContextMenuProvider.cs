/*
 * Keeps a bindable list of context-menu items in step with the current selection. Each Invalidate
 * filters the selection to the item type and asks the dispatcher for a new menu. Every assignment
 * of the list raises PropertyChanged for ContextMenuItems. After disposal the list is emptied and
 * further invalidations are ignored.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;
using Prisarix.Scaffolding;
using Eldeza.WPF.Controls.MultiSelectTreeView;
using Eldeza.Windows.Input.ContextMenu;
using System.Linq;
using System;

namespace Eldeza.ContextMenu;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
public sealed class ContextMenuProvider<TItem> : Disposable, IContextMenuProvider<TItem> where TItem : class
{
    private readonly IContextMenuDispatcher<TItem> _contextMenuDispatcher;
    private IReadOnlyList<ContextMenuItemWithSubMenu> _contextMenuItems = Array.Empty<ContextMenuItemWithSubMenu>();
    private bool _disposed = false;

    public ContextMenuProvider(IContextMenuDispatcher<TItem> contextMenuDispatcher)
    {
        Guard.ThrowIf.Argument.IsNull(contextMenuDispatcher, nameof(contextMenuDispatcher));
        _contextMenuDispatcher = contextMenuDispatcher;
    }

    public IReadOnlyList<ContextMenuItemWithSubMenu> ContextMenuItems
    {
        get => _contextMenuItems;
        private set
        {
            _contextMenuItems = value;
            OnPropertyChanged();
        }
    }
    public void Invalidate(IReadOnlyList<object> selectionSet)
    {
        Guard.ThrowIf.Argument.IsNull(selectionSet, nameof(selectionSet));

        if (_disposed)
            return;

        // All or nothing: one selected object that is not a TItem empties the menu, so a TItem
        // plus a string gives no items. An empty selection also gives no items, without calling
        // the dispatcher.
        var items = new List<TItem>(selectionSet.Count);
        foreach (var item in selectionSet)
        {
            if (item is TItem targetItem)
            {
                items.Add(targetItem);
            }
            else
            {
                ContextMenuItems = Array.Empty<ContextMenuItemWithSubMenu>();
                return;
            }
        }

        ContextMenuItems = items.Count == 0 ? Array.Empty<ContextMenuItemWithSubMenu>(): _contextMenuDispatcher.GetMenuItems(items);
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    private void OnPropertyChanged([CallerMemberName]string? propertyName = null) => PropertyChanged?.Invoke(this,new PropertyChangedEventArgs(propertyName));

    protected override void FreeManagedResources()
    {
        // The flag is set before clearing, so later Invalidate calls return early and cannot
        // refill the list.
        _disposed = true;
        ContextMenuItems = Array.Empty<ContextMenuItemWithSubMenu>();
    }
}
