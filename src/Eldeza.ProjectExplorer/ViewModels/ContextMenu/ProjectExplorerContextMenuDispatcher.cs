/*
 * Dispatcher for project explorer tree item context menus. It gives the registered tree item
 * commands, the grouped sorter and the exception logger to the generic dispatcher base, with null
 * checks only.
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
/// Unlike the family and product structure dispatchers, this one is scoped to the project lifetime
/// tag.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ProjectExplorerContextMenuDispatcher : ContextMenuDispatcher<IProjectExplorerTreeItem>
{
    public ProjectExplorerContextMenuDispatcher(
        IReadOnlyList<IContextMenuCommand<IProjectExplorerTreeItem>> commands,
        IConcurrentGroupedSorter<IContextMenuCommand<IProjectExplorerTreeItem>> sorter,
        IConcurrentExceptionLogger exceptionLogger) : base(commands, sorter, exceptionLogger)
    {
        Guard.ThrowIf.Argument.IsNull(exceptionLogger);
        Guard.ThrowIf.Argument.IsNull(commands);
        Guard.ThrowIf.Argument.IsNull(sorter);
    }
}
