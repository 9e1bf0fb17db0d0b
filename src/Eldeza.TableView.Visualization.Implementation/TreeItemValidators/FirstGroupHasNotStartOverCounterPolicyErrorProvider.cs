using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TableView.Visualization.Implementation.Resources;
using Eldeza.TemplateConfigurationTreeView.ErrorProviders;

namespace Eldeza.TableView.Visualization.Implementation.TreeItemValidators;

/// <summary>
/// A group reflection error provider; a new instance is made for each request. The group that
/// opens the table structure's counting (the first root group, or the first inner group of such a
/// group) has no previous group to continue from, so it must start its counter over.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class FirstGroupHasNotStartOverCounterPolicyErrorProvider : ITableViewGroupReflectionErrorProvider
{
    public bool DoesTreeItemHaveError(TableViewGroupReflectionTreeItem treeItem, out string error)
    {
        Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

        var hasError = treeItem.InitialValueSettingMethodVisibility &&
                       treeItem.InitialValueSettingMethod != InitialValueSettingMethod.StartOver &&
                       IsFirstGroup(treeItem.Parent);

        error = hasError ? Strings.FirstGroupMustHaveStartingOverPolicy : string.Empty;
        return hasError;
    }

    private static bool IsFirstGroup(TableViewGroupTreeItemBase group)
    {
        return group.Parent switch
        {
            TableStructureTreeItem structure => IsFirstOf(structure.ConsiderableGroups, group),
            TableViewConsiderableGroupTreeItem parentGroup => IsFirstOf(parentGroup.InnerGroups, group) && IsFirstGroup(parentGroup),
            _ => false
        };
    }

    private static bool IsFirstOf(Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<TableViewConsiderableGroupTreeItem> groups, TableViewGroupTreeItemBase group)
    {
        return groups.Count > 0 && ReferenceEquals(groups[0], group);
    }
}
