using System.Collections.Generic;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.FamiliesExplorer.TreeItems;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.Sorter;

namespace Eldeza.FamiliesExplorer.ContextMenu;

/// <summary>
/// The context menu of the family selection's trees (the guaranteed-or-any family selection's context menu provider):
/// the registered family explorer item commands, in the sorter's order.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class FamilyExplorerContextMenuDispatcher : ContextMenuDispatcher<IFamilyExplorerTreeItem>
{
    public FamilyExplorerContextMenuDispatcher(
        IReadOnlyList<IContextMenuCommand<IFamilyExplorerTreeItem>> commands,
        IConcurrentGroupedSorter<IContextMenuCommand<IFamilyExplorerTreeItem>> sorter,
        IConcurrentExceptionLogger exceptionLogger) : base(commands, sorter, exceptionLogger)
    {
        Guard.ThrowIf.Argument.IsNull(commands);
        Guard.ThrowIf.Argument.IsNull(sorter);
        Guard.ThrowIf.Argument.IsNull(exceptionLogger);
    }
}
