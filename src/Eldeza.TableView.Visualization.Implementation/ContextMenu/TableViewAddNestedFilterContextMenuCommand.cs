/*
 * Defines the entry that adds a linked-object filter under a property filter. The descriptor gives
 * a fixed Id, a caption from the template configuration tree view strings, the filter icon and
 * root placement. The executor creates one nested filter item through the items factory and adds
 * it to the property filter.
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
    public sealed class TableViewAddNestedFilterContextMenuCommandDescriptor : IContextMenuCommandDescriptor<ITableViewTreeItem> {
        public TableViewAddNestedFilterContextMenuCommandDescriptor() {
            Location = new RootLocation();
        }

        public string Id {
            get {
                return "TableViewAddNestedFilterContextMenuCommand";
            }
        }

        public string Name {
            get {
                return TemplateConfigurationTreeView.Resources.Strings.AddLinkedObjectFilter;
            }
        }

        public Bitmap? Icon {
            get {
                return Resources.Images.Filter;
            }
        }

        public ILocation Location { get; }
    }

    [ContextMenuCommand(typeof(TableViewAddNestedFilterContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class TableViewAddNestedFilterContextMenuCommandExecutor : TableViewContextMenuCommandExecutor<TreeItems.TableViewPropertyFilterTreeItem> {
        /// <summary>
        /// This factory creates the nested filter item from the property filter it will sit under.
        /// </summary>
        private readonly IConcurrentTableViewItemsFactory _itemsFactory;

        public TableViewAddNestedFilterContextMenuCommandExecutor(IConcurrentTableViewItemsFactory itemsFactory) {
            Guard.ThrowIf.Argument.IsNull(itemsFactory, nameof(itemsFactory));
            this._itemsFactory = itemsFactory;
        }

        protected override bool CanExecuteInner(TreeItems.TableViewPropertyFilterTreeItem item) {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // Returns true only for a linked-object property whose Items is non-null and empty,
            // since the property pattern fails on a null Items. Once one nested filter exists, the
            // entry is disabled.
            return item is {IsLinkedObjectProperty: true, Items: {Count: 0}};
        }

        protected override void ExecuteInner(TreeItems.TableViewPropertyFilterTreeItem item, Window parent) {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // The condition is re-checked because the base ExecuteAsync does not call CanExecute,
            // so a call for an item that already has children adds nothing.
            if (CanExecuteInner(item)) {
                item.AddItem(_itemsFactory.CreateFilterItem(item));
            }
        }
    }
}
