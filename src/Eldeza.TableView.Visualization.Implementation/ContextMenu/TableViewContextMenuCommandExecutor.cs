/*
 * Adapts the menu's general tree items to one concrete item type. CanExecute returns false for any
 * other type and otherwise defers to CanExecuteInner. ExecuteAsync casts the item and runs
 * ExecuteInner synchronously.
 */
using System.Threading.Tasks;
using System.Windows;
using Eldeza.ContextMenu;
using Eldeza.TableView.Visualization.TreeItems;
using Prisarix.Common.Guard;

namespace Eldeza.TableView.Visualization.Implementation.ContextMenu {

    internal abstract class TableViewContextMenuCommandExecutor<TTreeItem> : SingleObjectContextMenuCommandExecutor<ITableViewTreeItem> where TTreeItem : ITableViewTreeItem {
        protected abstract bool CanExecuteInner(TTreeItem item);

        protected abstract void ExecuteInner(TTreeItem item, Window parent);

        protected override bool CanExecute(ITableViewTreeItem item) {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            if (item is TTreeItem) {
                return CanExecuteInner((TTreeItem)item);
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// The cast is unchecked, so an item of another type throws InvalidCastException. The work
        /// finishes before the already completed task is returned.
        /// </summary>
        protected override Task ExecuteAsync(ITableViewTreeItem item, Window parent) {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            ExecuteInner((TTreeItem)item, parent);
            return Task.CompletedTask;
        }
    }
}
