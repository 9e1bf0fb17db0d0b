/*
 * Pastes a filter onto a group tree item through the copier that the extractor resolves for that
 * group. Both the availability check and the paste receive the target group.
 */
namespace Eldeza.TableView.Visualization.Implementation.ContextMenu
{
    using System.Windows;
    using Eldeza.ContextMenu;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.TableView.Visualization.Implementation.TreeItems;

    [ContextMenuCommand(typeof(TableViewPasteFilterContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class TableViewPasteFilterContextMenuCommandExecutor :
        TableViewContextMenuCommandExecutor<TableViewGroupTreeItemBase>
    {
        private readonly ITableViewDataFromTreeItemExtractor _extractor;

        public TableViewPasteFilterContextMenuCommandExecutor(ITableViewDataFromTreeItemExtractor extractor)
        {
            Guard.ThrowIf.Argument.IsNull(extractor);
            this._extractor = extractor;
        }

        protected override bool CanExecuteInner(TableViewGroupTreeItemBase item)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            // Unlike the group paste checks, CanPasteFilter receives the target item, so the
            // result can differ from group to group.
            return this._extractor.GetTableViewStructureCopier(item).CanPasteFilter(item);
        }

        protected override void ExecuteInner(TableViewGroupTreeItemBase item, Window parent)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            // Pastes without calling CanPasteFilter again and without passing a parent window.
            this._extractor.GetTableViewStructureCopier(item).PasteFilter(item);
        }
    }
}
