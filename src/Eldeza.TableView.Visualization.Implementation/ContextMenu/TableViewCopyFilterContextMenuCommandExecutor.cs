/*
 * Copies a filter tree item through the structure copier that the extractor resolves for that
 * item. The attribute ties this executor to the copy-filter descriptor and to the project lifetime
 * scope.
 */
namespace Eldeza.TableView.Visualization.Implementation.ContextMenu
{
    using System.Windows;
    using Eldeza.ContextMenu;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.TableView.Visualization.Implementation.TreeItems;

    [ContextMenuCommand(typeof(TableViewCopyFilterContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class TableViewCopyFilterContextMenuCommandExecutor :
        TableViewContextMenuCommandExecutor<TableViewFilterTreeItem>
    {
        /// <summary>
        /// Resolves the copier for a given tree item. It is asked again on every check and every
        /// run and is not cached.
        /// </summary>
        private readonly ITableViewDataFromTreeItemExtractor _extractor;

        public TableViewCopyFilterContextMenuCommandExecutor(ITableViewDataFromTreeItemExtractor extractor)
        {
            Guard.ThrowIf.Argument.IsNull(extractor);
            this._extractor = extractor;
        }

        protected override bool CanExecuteInner(TableViewFilterTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            // The entry is enabled exactly when the item's copier reports that this filter can be
            // copied.
            return this._extractor.GetTableViewStructureCopier(item).CanCopyFilter(item);
        }

        protected override void ExecuteInner(TableViewFilterTreeItem item, Window parent)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            // Goes straight to the copier. CanCopyFilter is not called again here.
            this._extractor.GetTableViewStructureCopier(item).CopyFilter(item);
        }
    }
}
