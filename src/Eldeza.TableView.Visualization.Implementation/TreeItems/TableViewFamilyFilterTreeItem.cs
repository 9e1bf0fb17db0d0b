/*
 * A family-level filter node in the table-view tree that adds only table-view wording to the
 * shared family filter item. It converts the InstanceId it receives into a FamilyId for the base.
 * It also supplies the table-view clarification texts, one for where a family is located and one
 * for when that location is absent. Its child filters are TableViewPropertyFilterTreeItem, fixed
 * through the base's generic argument.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.TemplateConfigurationTreeView.Items;
using Eldeza.TemplateConfigurationTreeView.Items.ErrorProviders;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.TableView.Visualization.Implementation.TreeItems;

internal sealed class TableViewFamilyFilterTreeItem : TemplateConfigurationFamilyFilterItem<TableViewPropertyFilterTreeItem>, ITableViewFamilyFilterItem
{
    public TableViewFamilyFilterTreeItem(IFamilyFacadeData facadeData, InstanceId id, TemplateConfigurationInstanceFilterItem parent, IConcurrentTemplateConfigurationTreeItemValidator validator)
        : base(facadeData, new FamilyId(id), parent, validator)
    {
        Guard.ThrowIf.Argument.IsNull(facadeData, nameof(facadeData));
        Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
        Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
    }

    public override string FamilyLocationClarification
    {
        get
        {
            return Strings.TableViewFamilyLocationDescription;
        }
    }

    public override string AbsenceFamilyLocationClarification
    {
        get
        {
            return Strings.TableViewAbsenceFamilyLocationDescription;
        }
    }
}
