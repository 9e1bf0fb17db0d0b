/*
 * Builds the table-view context menu by handing the base dispatcher the list of table-view
 * commands, the grouped sorter that orders them, and the exception logger.
 */
using System.Collections.Generic;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.Sorter;
using Eldeza.TableView.Visualization.TreeItems;
using Prisarix.Common.Guard;

namespace Eldeza.TableView.Visualization.Implementation.ContextMenu {
    /// <summary>
    /// Resolved per request under the project lifetime tag, rather than shared like the
    /// application-scoped sorter.
    /// </summary>
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class TableViewContextMenuDispatcher : ContextMenuDispatcher<ITableViewTreeItem> {
        public TableViewContextMenuDispatcher(IReadOnlyList<IContextMenuCommand<ITableViewTreeItem>> commands, IConcurrentGroupedSorter<IContextMenuCommand<ITableViewTreeItem>> sorter, IConcurrentExceptionLogger exceptionLogger) : base(commands, sorter, exceptionLogger) {
            Guard.ThrowIf.Argument.IsNull(exceptionLogger, nameof(exceptionLogger));
            Guard.ThrowIf.Argument.IsNull(commands, nameof(commands));
            Guard.ThrowIf.Argument.IsNull(sorter, nameof(sorter));
        }
    }
}
