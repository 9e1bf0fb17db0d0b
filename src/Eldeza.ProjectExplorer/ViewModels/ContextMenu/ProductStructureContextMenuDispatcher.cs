/*
 * Dispatcher for product structure item context menus. It passes the registered product structure
 * commands, the grouped sorter and the exception logger to the generic dispatcher base and adds
 * only null checks.
 */
using Eldeza.ContextMenu;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.Product.Gui.ViewModels;
using Eldeza.Sorter;
using System.Collections.Generic;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

/// <summary>
/// Created per request in the application lifetime scope.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ProductStructureContextMenuDispatcher : ContextMenuDispatcher<ProductStructureItem>
{
    public ProductStructureContextMenuDispatcher(
        IReadOnlyList<IContextMenuCommand<ProductStructureItem>> commands,
        IConcurrentGroupedSorter<IContextMenuCommand<ProductStructureItem>> sorter,
        IConcurrentExceptionLogger exceptionLogger) : base(commands, sorter, exceptionLogger)
    {
        Guard.ThrowIf.Argument.IsNull(exceptionLogger);
        Guard.ThrowIf.Argument.IsNull(sorter);
        Guard.ThrowIf.Argument.IsNull(commands);
    }
}
