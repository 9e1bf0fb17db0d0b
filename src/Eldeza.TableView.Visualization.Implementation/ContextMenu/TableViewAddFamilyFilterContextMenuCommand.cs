/*
 * Defines the menu entry, captioned with the AddOption string, that adds a family filter. The
 * descriptor gives the Id, name, plus icon and root placement. The paired executor hands a
 * TableViewFilterTreeItem, together with the parent window, to the shape controller.
 */
using System.Drawing;
using System.Windows;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.TableView.Visualization.TreeItems;
using Prisarix.Common.Guard;

namespace Eldeza.TableView.Visualization.Implementation.ContextMenu {
    public sealed class TableViewAddFamilyFilterContextMenuCommandDescriptor : IContextMenuCommandDescriptor<ITableViewTreeItem> {
        public TableViewAddFamilyFilterContextMenuCommandDescriptor() {
            // Location is fixed at construction and is read-only afterwards.
            Location = new RootLocation();
        }

        public string Id {
            get {
                return "TableViewAddFamilyFilterContextMenuCommand";
            }
        }

        public string Name {
            get {
                return Visualization.Resources.Strings.AddOption;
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
    /// This executor is paired with the descriptor above and tied to the project lifetime tag.
    /// </summary>
    [ContextMenuCommand(typeof(TableViewAddFamilyFilterContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class TableViewAddFamilyFilterContextMenuCommandExecutor : TableViewContextMenuCommandExecutor<TreeItems.TableViewFilterTreeItem> {
        private readonly IConcurrentTableViewShapeController _shapeController;

        public TableViewAddFamilyFilterContextMenuCommandExecutor(IConcurrentTableViewShapeController shapeController) {
            Guard.ThrowIf.Argument.IsNull(shapeController, nameof(shapeController));
            this._shapeController = shapeController;
        }

        /// <summary>
        /// Any TableViewFilterTreeItem enables the entry; the base CanExecute already rejects other
        /// item types.
        /// </summary>
        protected override bool CanExecuteInner(TreeItems.TableViewFilterTreeItem item) {
            return true;
        }

        protected override void ExecuteInner(TreeItems.TableViewFilterTreeItem item, Window parent) {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // Unlike the column and group entries, this one forwards the parent window together
            // with the item.
            _shapeController.AddFamilyFilter(item, parent);
        }
    }
}
