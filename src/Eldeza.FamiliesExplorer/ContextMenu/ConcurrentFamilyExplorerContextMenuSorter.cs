using Eldeza.ContextMenu;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.FamiliesExplorer.TreeItems;
using Eldeza.Sorter;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.FamiliesExplorer.ContextMenu;

/// <summary>
/// Keeps the family explorer item commands in their incoming order, in one group, as the project explorer's family
/// menu does.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentFamilyExplorerContextMenuSorter : IConcurrentGroupedSorter<IContextMenuCommand<IFamilyExplorerTreeItem>>
{
    public ConstantList<GroupedItem<IContextMenuCommand<IFamilyExplorerTreeItem>>> SortWithGroups(ReadOnlyList<IContextMenuCommand<IFamilyExplorerTreeItem>> items)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));

        return items.ToConstantList(item => new GroupedItem<IContextMenuCommand<IFamilyExplorerTreeItem>>(item, null));
    }
}
