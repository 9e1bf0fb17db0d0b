/*
 * Copies a group tree item through the copier that the extractor resolves for it. The attribute
 * registers the executor with the copy-group descriptor under the project lifetime scope.
 */
namespace Eldeza.TableView.Visualization.Implementation.ContextMenu
{
    using System.Windows;
    using Eldeza.ContextMenu;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.TableView.Visualization.Implementation.TreeItems;

    [ContextMenuCommand(typeof(TableViewCopyGroupContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class TableViewCopyGroupContextMenuCommandExecutor :
        TableViewContextMenuCommandExecutor<TableViewGroupTreeItemBase>
    {
        /// <summary>
        /// Source of the per-item copier that both the check and the copy use. A null extractor is
        /// rejected in the constructor.
        /// </summary>
        private readonly ITableViewDataFromTreeItemExtractor _extractor;

        public TableViewCopyGroupContextMenuCommandExecutor(ITableViewDataFromTreeItemExtractor extractor)
        {
            Guard.ThrowIf.Argument.IsNull(extractor);
            this._extractor = extractor;
        }

        protected override bool CanExecuteInner(TableViewGroupTreeItemBase item)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            // Availability is decided entirely by the copier's CanCopyGroup for this item.
            return this._extractor.GetTableViewStructureCopier(item).CanCopyGroup(item);
        }

        protected override void ExecuteInner(TableViewGroupTreeItemBase item, Window parent)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            // The copier is resolved again for the item, and CopyGroup runs without a repeated
            // CanCopyGroup call.
            this._extractor.GetTableViewStructureCopier(item).CopyGroup(item);
        }
    }
}
