/*
 * A named filter node attached to a table-view group, holding family filters of type
 * TableViewFamilyFilterTreeItem. It keeps its own ITableViewTreeItem parent in _parent and exposes
 * it through an internal Parent that hides the base member. This lets code in this assembly
 * repoint the filter while reading its parent as a table-view item.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.TemplateConfigurationTreeView.Items;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.TableView.Visualization.Implementation.TreeItems;

internal sealed class TableViewFilterTreeItem : TemplateConfigurationInstanceFilterItem<TableViewFamilyFilterTreeItem>, ITableViewFilterTreeItem
{
    private ITableViewTreeItem _parent;

    public TableViewFilterTreeItem(string filterName, InstanceId id, ITableViewTreeItem parent)
        : base(filterName, new FamilyId(id), parent)
    {
        Guard.ThrowIf.Argument.IsNull(filterName, nameof(filterName));
        Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));

        _parent = parent;
    }

    /// <summary>
    /// Because this member is declared with new, setting it changes only _parent and not the member
    /// it hides in the base type.
    /// </summary>
    internal new ITableViewTreeItem Parent
    {
        get
        {
            return _parent;
        }
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _parent = value;
        }
    }

    public override string FilterNameClarification
    {
        get
        {
            return Strings.TableViewFilterNameDescription;
        }
    }
}
