/*
 * Pastes a copied group into a TableStructureTreeItem through the copier resolved for that item.
 * Its check uses the same CanPasteGroup as the subgroup executor, so both entries turn on and off
 * together when they get the same copier.
 */
namespace Eldeza.TableView.Visualization.Implementation.ContextMenu
{
    using System.Windows;
    using Eldeza.ContextMenu;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.TableView.Visualization.Implementation.TreeItems;

    [ContextMenuCommand(typeof(TableViewPasteGroupContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class TableViewPasteGroupContextMenuCommandExecutor :
        TableViewContextMenuCommandExecutor<TableStructureTreeItem>
    {
        private readonly ITableViewDataFromTreeItemExtractor _extractor;

        public TableViewPasteGroupContextMenuCommandExecutor(ITableViewDataFromTreeItemExtractor extractor)
        {
            Guard.ThrowIf.Argument.IsNull(extractor);
            this._extractor = extractor;
        }

        protected override bool CanExecuteInner(TableStructureTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            // The item only selects the copier. CanPasteGroup itself receives no item.
            return this._extractor.GetTableViewStructureCopier(item).CanPasteGroup();
        }

        protected override void ExecuteInner(TableStructureTreeItem item, Window parent)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            // PasteGroup takes the structure item as the target and receives no parent window.
            this._extractor.GetTableViewStructureCopier(item).PasteGroup(item);
        }
    }
}
