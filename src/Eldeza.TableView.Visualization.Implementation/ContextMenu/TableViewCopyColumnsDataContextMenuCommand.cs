/*
 * Defines the Copy column data entry for group reflection items. The descriptor gives a fixed Id,
 * a localized name, the copy icon and root placement. The executor asks the extractor for a
 * structure copier for the item and lets that copier both decide and perform the copy.
 */
using System.Drawing;
using System.Windows;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TableView.Visualization.TreeItems;
using Prisarix.Common.Guard;

namespace Eldeza.TableView.Visualization.Implementation.ContextMenu {
    public sealed class TableViewCopyColumnsDataContextMenuCommandDescriptor : IContextMenuCommandDescriptor<ITableViewTreeItem> {
        public TableViewCopyColumnsDataContextMenuCommandDescriptor() {
            Location = new RootLocation();
        }

        public string Id {
            get {
                return "TableViewCopyColumnsDataContextMenuCommand";
            }
        }

        public string Name {
            get {
                return Visualization.Resources.Strings.CopyColumnData;
            }
        }

        public Bitmap? Icon {
            get {
                return ClientUI.CommonControls.Resources.Images.Copy;
            }
        }

        public ILocation Location { get; }
    }

    [ContextMenuCommand(typeof(TableViewCopyColumnsDataContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class TableViewCopyColumnsDataContextMenuCommandExecutor : TableViewContextMenuCommandExecutor<TableViewGroupReflectionTreeItem> {
        /// <summary>
        /// This is the source of the copier, which is looked up anew for each call rather than
        /// cached.
        /// </summary>
        private readonly ITableViewDataFromTreeItemExtractor _extractor;

        public TableViewCopyColumnsDataContextMenuCommandExecutor(ITableViewDataFromTreeItemExtractor extractor) {
            Guard.ThrowIf.Argument.IsNull(extractor, nameof(extractor));
            this._extractor = extractor;
        }

        protected override bool CanExecuteInner(TreeItems.TableViewGroupReflectionTreeItem item) {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // Enabled exactly when the copier found for this item reports that the group
            // reflection can be copied.
            return _extractor.GetTableViewStructureCopier(item).CanCopyGroupReflection(item);
        }

        protected override void ExecuteInner(TableViewGroupReflectionTreeItem item, Window parent) {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // A second lookup is made here, and CanCopyGroupReflection is not consulted again
            // before copying.
            _extractor.GetTableViewStructureCopier(item).CopyGroupReflection(item);
        }
    }
}
