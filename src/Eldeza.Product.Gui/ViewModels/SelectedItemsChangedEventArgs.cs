/*
 * Event data that carries the tree items a view model wants selected; the constructor rejects a
 * null list.
 */
using System;
using System.Collections.Generic;

#nullable enable

namespace Eldeza.Product.Gui.ViewModels
{
    public sealed class SelectedItemsChangedEventArgs : EventArgs
    {
        public SelectedItemsChangedEventArgs(IReadOnlyList<ProductStructureItem> items)
        {
            Guard.ThrowIf.Argument.IsNull(items);
            Items = items;
        }

        public IReadOnlyList<ProductStructureItem> Items { get; }
    }
}
