/*
 * Pastes a copied group as an inner group of a TableViewConsiderableGroupTreeItem, using the
 * copier that the extractor resolves for that item. It is enabled by the same CanPasteGroup check
 * as pasting at structure level.
 */
namespace Eldeza.TableView.Visualization.Implementation.ContextMenu
{
    using System.Windows;
    using Eldeza.ContextMenu;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.TableView.Visualization.Implementation.TreeItems;

    [ContextMenuCommand(typeof(TableViewPasteSubgroupContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class TableViewPasteSubgroupContextMenuCommandExecutor :
        TableViewContextMenuCommandExecutor<TableViewConsiderableGroupTreeItem>
    {
        private readonly ITableViewDataFromTreeItemExtractor _extractor;

        public TableViewPasteSubgroupContextMenuCommandExecutor(ITableViewDataFromTreeItemExtractor extractor)
        {
            Guard.ThrowIf.Argument.IsNull(extractor);
            this._extractor = extractor;
        }

        protected override bool CanExecuteInner(TableViewConsiderableGroupTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            // The availability rule is the same as in the structure-level paste. The difference
            // lies only in the call below.
            return this._extractor.GetTableViewStructureCopier(item).CanPasteGroup();
        }

        protected override void ExecuteInner(TableViewConsiderableGroupTreeItem item, Window parent)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            // PasteInnerGroup receives the owner window, while PasteGroup in the structure-level
            // executor does not.
            this._extractor.GetTableViewStructureCopier(item).PasteInnerGroup(item, parent);
        }
    }
}
