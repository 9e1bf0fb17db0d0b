/*
 * Event arguments carrying the product structure items that changed in a product item store; the
 * list must not be null.
 */
using System;
using System.Collections.Generic;
using Eldeza.Product.Gui.ViewModels;

namespace Eldeza.Product.Gui
{
    public sealed class ProductItemStoreChangedEventArgs : EventArgs
    {
        public ProductItemStoreChangedEventArgs(IReadOnlyList<ProductStructureItem> changedItems)
        {
            Guard.ThrowIf.Argument.IsNull(changedItems);

            ChangedItems = changedItems;
        }

        public IReadOnlyList<ProductStructureItem> ChangedItems { get; }
    }
}
