/*
 * A fixed group node under the table structure item that holds filters but never nested groups, so
 * its InnerGroups is always the shared empty list. Its visibility is not stored here; it is read
 * live from the structure item's ControlElementsFiltering flag. That is why the constructor keeps
 * the parent typed as TableStructureTreeItem and not only as the base's Parent. The node always
 * shows the plain group icon and passes false as the base's counter-setting flag.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Windows.Input;
using Eldeza.TableView.Visualization.Implementation.Resources;
using Eldeza.TemplateConfigurationTreeView;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.Drawing;

namespace Eldeza.TableView.Visualization.Implementation.TreeItems;

internal sealed class TableViewContentControlGroupTreeItem : TableViewGroupTreeItemBase
{
    private readonly TableStructureTreeItem _structureTreeItem;

    public TableViewContentControlGroupTreeItem(IConcurrentTreeItemValidator validator, string name, InstanceId id, TableStructureTreeItem parent, ConstantList<InstanceId> initialColumnsOrder)
        : base(validator, name, id, parent, initialColumnsOrder, false)
    {
        Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
        Guard.ThrowIf.Argument.IsStructNotInitialized(initialColumnsOrder.IsValid, nameof(initialColumnsOrder));
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));

        _structureTreeItem = parent;
    }

    public override bool IsVisible
    {
        get
        {
            // Toggling the flag on the structure item hides or shows this node with no change to
            // this object.
            return _structureTreeItem.ControlElementsFiltering;
        }
    }

    public override ReadOnlyList<TableViewConsiderableGroupTreeItem> InnerGroups
    {
        get
        {
            return ConstantList<TableViewConsiderableGroupTreeItem>.Empty;
        }
    }

    public override Bitmap Icon
    {
        get
        {
            return Images.Group;
        }
    }
}
