/*
 * Dispatcher for family tree item context menus. It hands the registered family commands, the
 * grouped sorter and the exception logger to the generic dispatcher base and adds nothing beyond
 * null checks on them.
 */
using System.Collections.Generic;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.Sorter;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

/// <summary>
/// One instance is created per request under the application lifetime tag.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class FamilyContextMenuDispatcher : ContextMenuDispatcher<FamilyTreeItem>
{
    public FamilyContextMenuDispatcher(
        IReadOnlyList<IContextMenuCommand<FamilyTreeItem>> commands,
        IConcurrentGroupedSorter<IContextMenuCommand<FamilyTreeItem>> sorter,
        IConcurrentExceptionLogger exceptionLogger) : base(commands, sorter, exceptionLogger)
    {
        Guard.ThrowIf.Argument.IsNull(sorter);
        Guard.ThrowIf.Argument.IsNull(commands);
        Guard.ThrowIf.Argument.IsNull(exceptionLogger);
    }
}
