/*
 * Reads table view data out of the configuration tree for a given item. Group counters come from a
 * new provider on each call. The family filter is built from the nearest table view group at or
 * above the item, and the column map from the given group. The structure copier is taken from the
 * nearest profile root at or above the item.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.FamiliesExplorer;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.TableView.Visualization.Implementation;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class TableViewDataFromTreeItemExtractor : ITableViewDataFromTreeItemExtractor
{
    /// <summary>
    /// A new provider is created on every call, and its walk is lazy, so counters reflect the tree
    /// as it stands when they are enumerated.
    /// </summary>
    public ITableViewGroupCountersProvider GetTableViewGroupCountersProvider(ITableViewTreeItem treeItem)
    {
        Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

        return new TableViewGroupCountersProvider(treeItem);
    }

    public IFamilyAllowabilityFilter GetFamilyFilter(ITableViewTreeItem treeItem)
    {
        Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

        var groupItem = treeItem.GetSelfOrClosestParentOrThrow<ITableViewGroupTreeItem>();

        var filterBuilder = new FamilyAllowabilityFilter.Builder();
        // Filter items below the group are visited in post order. Every family not under a
        // NotContains condition is added to one shared builder.
        groupItem.TraverseInnerTreeItemsPostOrdering<TableViewFilterTreeItem>(filterItem => //
        {
            AddFamiliesAndNestedFilters(filterItem, filterBuilder);
        });

        return filterBuilder.MoveToFilter();
    }

    private static void AddFamiliesAndNestedFilters( //
        TableViewFilterTreeItem filterTreeItem, FamilyAllowabilityFilter.Builder filterBuilder)
    {
        foreach (var filterItem in filterTreeItem.Items.ToReadOnly())
        {
            if (filterItem.Condition == FilterByFamilyCondition.NotContains)
            {
                continue;
            }

            filterBuilder.AddFamily(filterItem.FacadeData.FacadeId);
        }
    }

    public Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<InstanceId, string> GetColumns(ITableViewGroupTreeItem treeItem)
    {
        Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

        var columns = Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary
            .CreateBuilder<InstanceId, string>();

        // Expects the group to have a single reflection child. Only that child's direct column
        // children are read, each mapping its column id to its name.
        treeItem.SingleChild<TableViewGroupReflectionTreeItem>() //
            .ForeachFirstGenerationChild<TableViewColumnReflectionTreeItem>(column => //
            {
                columns.Add(column.Column, column.ColumnName);
            });

        return columns.MoveToConstant();
    }

    public ITableViewStructureCopier GetTableViewStructureCopier(ITableViewTreeItem treeItem)
    {
        Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

        return treeItem.GetSelfOrClosestParentOrThrow<TableViewProfileRootTreeItem>().TableViewStructureCopier;
    }
}
