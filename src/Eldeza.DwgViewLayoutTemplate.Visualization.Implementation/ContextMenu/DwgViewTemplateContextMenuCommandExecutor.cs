/*
 * Adapts the single-object context menu executor, which takes any DWG view template tree item, to
 * commands written for one item type. CanExecute admits only items of that type and then asks
 * CanExecuteInner. ExecuteAsync casts the item and runs ExecuteInner.
 */
using System.Threading.Tasks;
using System.Windows;

using Eldeza.ContextMenu;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;

using Prisarix.Common.Guard;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ContextMenu;

internal abstract class DwgViewTemplateContextMenuCommandExecutor<TTreeItem> : SingleObjectContextMenuCommandExecutor<IDwgViewTemplateTreeItem>
    where TTreeItem : IDwgViewTemplateTreeItem
{
    /// <summary>
    /// Tells whether the command applies to the item.
    /// </summary>
    protected abstract bool CanExecuteInner(TTreeItem item);

    /// <summary>
    /// Runs the command on the item.
    /// </summary>
    protected abstract void ExecuteInner(TTreeItem item);

    /// <inheritdoc/>
    protected override bool CanExecute(IDwgViewTemplateTreeItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item, nameof(item));

        // Uses a pattern match, so an item of another type makes the command unavailable rather
        // than throwing.
        return item is TTreeItem typedItem && CanExecuteInner(typedItem);
    }

    /// <inheritdoc/>
    protected override Task ExecuteAsync(IDwgViewTemplateTreeItem item, Window? parent)
    {
        Guard.ThrowIf.Argument.IsNull(item, nameof(item));

        // Uses a direct cast, so an item that is not a TTreeItem throws InvalidCastException here,
        // where CanExecute would have skipped it.
        ExecuteInner((TTreeItem)item);
        // ExecuteInner runs synchronously, so the returned task is already complete.
        return Task.CompletedTask;
    }
}
