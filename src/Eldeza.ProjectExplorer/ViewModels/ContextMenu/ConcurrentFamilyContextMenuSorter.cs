/*
 * Gives the family tree item context menu a grouped order that keeps the commands exactly in the
 * order received and puts none of them into a group.
 */
using Eldeza.ContextMenu;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.Sorter;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentFamilyContextMenuSorter : IConcurrentGroupedSorter<IContextMenuCommand<FamilyTreeItem>>
{
    public ConstantList<GroupedItem<IContextMenuCommand<FamilyTreeItem>>> SortWithGroups(ReadOnlyList<IContextMenuCommand<FamilyTreeItem>> items)
    {
        // Rejects a default, uninitialized ReadOnlyList, detected through its IsValid flag.
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));

        // Each command is wrapped with a null group name; the string cast fixes the argument's
        // type for the GroupedItem constructor. For example, commands A, B and C come back as A, B
        // and C, each ungrouped.
        return items.ToConstantList(item => new GroupedItem<IContextMenuCommand<FamilyTreeItem>>(item, (string)null));
    }
}
