/*
 * Defines the Add group entry. The descriptor gives a fixed Id, a localized name, the plus icon
 * and root placement. The paired executor passes a TableStructureTreeItem to the shape
 * controller's AddGroup.
 */
using System.Drawing;
using System.Windows;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.TableView.Visualization.TreeItems;
using Prisarix.Common.Guard;

namespace Eldeza.TableView.Visualization.Implementation.ContextMenu {
    public sealed class TableViewAddGroupContextMenuCommandDescriptor : IContextMenuCommandDescriptor<ITableViewTreeItem> {
        public TableViewAddGroupContextMenuCommandDescriptor() {
            // The root location is set once, and the property is get-only.
            Location = new RootLocation();
        }

        public string Id {
            get {
                return "TableViewAddGroupContextMenuCommand";
            }
        }

        public string Name {
            get {
                return Visualization.Resources.Strings.AddGroup;
            }
        }

        public Bitmap? Icon {
            get {
                return ClientUI.CommonControls.Resources.Images.Plus16;
            }
        }

        public ILocation Location { get; }
    }

    /// <summary>
    /// Links the executor to its descriptor under the project lifetime tag.
    /// </summary>
    [ContextMenuCommand(typeof(TableViewAddGroupContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class TableViewAddGroupContextMenuCommandExecutor : TableViewContextMenuCommandExecutor<TreeItems.TableStructureTreeItem> {
        /// <summary>
        /// This is the controller that performs the structural change.
        /// </summary>
        private readonly IConcurrentTableViewShapeController _shapeController;

        public TableViewAddGroupContextMenuCommandExecutor(IConcurrentTableViewShapeController shapeController) {
            Guard.ThrowIf.Argument.IsNull(shapeController, nameof(shapeController));
            this._shapeController = shapeController;
        }

        protected override bool CanExecuteInner(TreeItems.TableStructureTreeItem item) {
            // Every TableStructureTreeItem enables the entry, because the base class has already
            // filtered out other types.
            return true;
        }

        protected override void ExecuteInner(TreeItems.TableStructureTreeItem item, Window parent) {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // Only the item reaches the controller; the parent window is dropped.
            _shapeController.AddGroup(item);
        }
    }
}
