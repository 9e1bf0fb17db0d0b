/*
 * Defines the Add filter entry for group items. The descriptor gives a fixed Id, a localized name,
 * the filter icon and root placement. The executor asks the items factory for a new filter item
 * built from the group and attaches it with AddFilter.
 */
using System.Drawing;
using System.Windows;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Common.Guard;

namespace Eldeza.TableView.Visualization.Implementation.ContextMenu {
    public sealed class TableViewAddFilterContextMenuCommandDescriptor : IContextMenuCommandDescriptor<ITableViewTreeItem> {
        public TableViewAddFilterContextMenuCommandDescriptor() {
            Location = new RootLocation();
        }

        public string Id {
            get {
                return "TableViewAddFilterContextMenuCommand";
            }
        }

        public string Name {
            get {
                return Visualization.Resources.Strings.AddFilter;
            }
        }

        public Bitmap? Icon {
            get {
                return Resources.Images.Filter;
            }
        }

        public ILocation Location { get; }
    }

    [ContextMenuCommand(typeof(TableViewAddFilterContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class TableViewAddFilterContextMenuCommandExecutor : TableViewContextMenuCommandExecutor<TreeItems.TableViewGroupTreeItemBase> {
        /// <summary>
        /// Builds the filter item that is attached to the group.
        /// </summary>
        private readonly IConcurrentTableViewItemsFactory _itemsFactory;

        public TableViewAddFilterContextMenuCommandExecutor(IConcurrentTableViewItemsFactory itemsFactory) {
            Guard.ThrowIf.Argument.IsNull(itemsFactory, nameof(itemsFactory));
            this._itemsFactory = itemsFactory;
        }

        protected override bool CanExecuteInner(TreeItems.TableViewGroupTreeItemBase item) {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // The entry is enabled only for a group with no inner groups; a group with two inner
            // groups shows it disabled.
            return item.InnerGroups.Count == 0;
        }

        protected override void ExecuteInner(TreeItems.TableViewGroupTreeItemBase item, Window parent) {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // The condition is checked again because the base ExecuteAsync casts and calls
            // straight through without consulting CanExecute, so a call for a group that has inner
            // groups adds nothing.
            if (CanExecuteInner(item)) {
                item.AddFilter(_itemsFactory.CreateFilterItem(item));
            }
        }
    }
}
