/*
 * Removes a family filter item from its parent filter tree item directly, with no controller or
 * extractor involved. The entry is always enabled.
 */
namespace Eldeza.TableView.Visualization.Implementation.ContextMenu
{
    using System.Windows;
    using Eldeza.ContextMenu;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.TableView.Visualization.Implementation.TreeItems;

    [ContextMenuCommand(typeof(TableViewRemoveFamilyFilterContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class TableViewRemoveFamilyFilterContextMenuCommandExecutor :
        TableViewContextMenuCommandExecutor<TableViewFamilyFilterTreeItem>
    {
        /// <inheritdoc/>
        protected override bool CanExecuteInner(TableViewFamilyFilterTreeItem item) => true;

        /// <inheritdoc/>
        protected override void ExecuteInner(TableViewFamilyFilterTreeItem item, Window parentWindow)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            // GetParentOrThrow throws when no TableViewFilterTreeItem is above the item, so
            // removal only happens through a parent filter.
            item.GetParentOrThrow<TableViewFilterTreeItem>().Remove(item);
        }
    }
}
