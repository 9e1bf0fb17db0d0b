/*
 * Specializes the shared context-menu dispatcher for DWG view template tree items. The constructor
 * receives the command list, a grouped sorter for those commands and an exception logger, and
 * passes all three straight to the base constructor.
 */
using System.Collections.Generic;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.Sorter;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ContextMenu;

/// <summary>
/// The attribute ties instance creation to the project lifetime tag in the container.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class DwgViewTemplateContextMenuDispatcher : ContextMenuDispatcher<IDwgViewTemplateTreeItem>
{
    public DwgViewTemplateContextMenuDispatcher(
        IReadOnlyList<IContextMenuCommand<IDwgViewTemplateTreeItem>> commands,
        IConcurrentGroupedSorter<IContextMenuCommand<IDwgViewTemplateTreeItem>> sorter,
        IConcurrentExceptionLogger exceptionLogger)
        : base(commands, sorter, exceptionLogger)
    {
        // These checks run only after the base constructor has already been given the same
        // arguments.
        Guard.ThrowIf.Argument.IsNull(exceptionLogger);
        Guard.ThrowIf.Argument.IsNull(commands);
        Guard.ThrowIf.Argument.IsNull(sorter);
    }
}
