/*
 * Defines the Add subgroup entry. The descriptor gives a fixed Id, a localized name, the plus icon
 * and root placement. The executor hands a TableViewConsiderableGroupTreeItem, plus the parent
 * window, to the shape controller's AddInnerGroup.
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
    public sealed class TableViewAddSubgroupContextMenuCommandDescriptor : IContextMenuCommandDescriptor<ITableViewTreeItem> {
        public TableViewAddSubgroupContextMenuCommandDescriptor() {
            // Root placement is set once, and Location is get-only.
            Location = new RootLocation();
        }

        public string Id {
            get {
                return "TableViewAddSubgroupContextMenuCommand";
            }
        }

        public string Name {
            get {
                return Visualization.Resources.Strings.AddSubgroup;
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
    /// Ties this executor to its descriptor under the project lifetime tag.
    /// </summary>
    [ContextMenuCommand(typeof(TableViewAddSubgroupContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class TableViewAddSubgroupContextMenuCommandExecutor : TableViewContextMenuCommandExecutor<TableViewConsiderableGroupTreeItem> {
        private readonly IConcurrentTableViewShapeController _shapeController;

        public TableViewAddSubgroupContextMenuCommandExecutor(IConcurrentTableViewShapeController shapeController) {
            Guard.ThrowIf.Argument.IsNull(shapeController, nameof(shapeController));
            this._shapeController = shapeController;
        }

        protected override bool CanExecuteInner(TableViewConsiderableGroupTreeItem item) {
            // Any TableViewConsiderableGroupTreeItem enables the entry, with no check for existing
            // inner groups; the base class has already rejected other types.
            return true;
        }

        protected override void ExecuteInner(TableViewConsiderableGroupTreeItem item, Window parent) {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // The parent window goes along with the group, as in the family filter entry.
            _shapeController.AddInnerGroup(item, parent);
        }
    }
}
