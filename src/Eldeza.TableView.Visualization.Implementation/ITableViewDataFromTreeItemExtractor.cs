using Eldeza.FamiliesExplorer;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Visualization.TreeItems;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.TableView.Visualization.Implementation;

/// <summary>
/// Reads what a mask editor needs from an item of the table view profile editor's tree: its
/// counters, its group's families and columns, the tree's copier.
/// </summary>
internal interface ITableViewDataFromTreeItemExtractor
{
    ITableViewGroupCountersProvider GetTableViewGroupCountersProvider(ITableViewTreeItem treeItem);

    IFamilyAllowabilityFilter GetFamilyFilter(ITableViewTreeItem treeItem);

    ConstantDictionary<InstanceId, string> GetColumns(ITableViewGroupTreeItem treeItem);

    ITableViewStructureCopier GetTableViewStructureCopier(ITableViewTreeItem treeItem);
}
