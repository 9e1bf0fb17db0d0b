/*
 * Event data that carries one added column tree item to handlers, with the item checked by the
 * guard call before it is stored.
 */
using System;

using Prisarix.Common.Guard;
using Eldeza.TableView.Visualization.Implementation.TreeItems;

namespace Eldeza.TableView.Visualization.Implementation
{
    internal sealed class ColumnItemAddedEventArgs : EventArgs
    {
        /// <summary>
        /// Get-only, so it can only be set in the constructor and never changes afterwards.
        /// </summary>
        internal TableViewColumnTreeItem ColumnItem { get; }

        internal ColumnItemAddedEventArgs(TableViewColumnTreeItem columnItem)
        {
            Guard.ThrowIf.Argument.IsNull(columnItem, nameof(columnItem));
            ColumnItem = columnItem;
        }
    }
}
