/*
 * Pastes copied group reflection data into a TableViewGroupReflectionTreeItem, using the copier
 * that the extractor resolves for that item. The owner window is passed on to the copier.
 */
namespace Eldeza.TableView.Visualization.Implementation.ContextMenu
{
    using System.Windows;
    using Eldeza.ContextMenu;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.TableView.Visualization.Implementation.TreeItems;

    [ContextMenuCommand(typeof(TableViewPasteColumnsDataContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class TableViewPasteColumnsDataContextMenuCommandExecutor :
        TableViewContextMenuCommandExecutor<TableViewGroupReflectionTreeItem>
    {
        private readonly ITableViewDataFromTreeItemExtractor _extractor;

        public TableViewPasteColumnsDataContextMenuCommandExecutor(ITableViewDataFromTreeItemExtractor extractor)
        {
            Guard.ThrowIf.Argument.IsNull(extractor);
            this._extractor = extractor;
        }

        protected override bool CanExecuteInner(TableViewGroupReflectionTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            // CanPasteGroupReflection takes no item, so the result depends only on the copier's
            // own state and not on which reflection item was clicked.
            return this._extractor.GetTableViewStructureCopier(item).CanPasteGroupReflection();
        }

        protected override void ExecuteInner(TableViewGroupReflectionTreeItem item, Window parent)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            // The parent window is forwarded here, which the filter and group copy calls do not
            // do.
            this._extractor.GetTableViewStructureCopier(item).PasteGroupReflection(item, parent);
        }
    }
}
