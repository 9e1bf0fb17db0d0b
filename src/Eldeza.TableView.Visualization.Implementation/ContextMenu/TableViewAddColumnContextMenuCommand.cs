/*
 * Defines the menu entry that adds a column to a table shape. The descriptor supplies a fixed Id,
 * a localized name, the plus icon and a root location. The executor, paired with the descriptor by
 * an attribute, forwards the chosen table shape item to the shape controller.
 */
using System.Drawing;
using System.Windows;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.TableView.Visualization.TreeItems;
using Prisarix.Common.Guard;

namespace Eldeza.TableView.Visualization.Implementation.ContextMenu {
    public sealed class TableViewAddColumnContextMenuCommandDescriptor : IContextMenuCommandDescriptor<ITableViewTreeItem> {
        public TableViewAddColumnContextMenuCommandDescriptor() {
            // Root placement is set once here, and Location has no setter.
            Location = new RootLocation();
        }

        public string Id {
            get {
                return "TableViewAddColumnContextMenuCommand";
            }
        }

        public string Name {
            get {
                return Visualization.Resources.Strings.AddColumn;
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
    /// The attribute binds this executor to its descriptor and to the project lifetime tag.
    /// </summary>
    [ContextMenuCommand(typeof(TableViewAddColumnContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class TableViewAddColumnContextMenuCommandExecutor : TableViewContextMenuCommandExecutor<TreeItems.TableShapeTreeItem> {
        private readonly IConcurrentTableViewShapeController _shapeController;

        public TableViewAddColumnContextMenuCommandExecutor(IConcurrentTableViewShapeController shapeController) {
            Guard.ThrowIf.Argument.IsNull(shapeController, nameof(shapeController));
            this._shapeController = shapeController;
        }

        /// <summary>
        /// This is only reached after the base class has found a TableShapeTreeItem, so any such
        /// item enables the entry.
        /// </summary>
        protected override bool CanExecuteInner(TreeItems.TableShapeTreeItem item) {
            return true;
        }

        /// <summary>
        /// The parent window is not passed on; AddColumn receives only the item.
        /// </summary>
        protected override void ExecuteInner(TreeItems.TableShapeTreeItem item, Window parent) {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            _shapeController.AddColumn(item);
        }
    }
}
