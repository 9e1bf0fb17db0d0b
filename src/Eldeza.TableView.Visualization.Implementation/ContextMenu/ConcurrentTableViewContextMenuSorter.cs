/*
 * Supplies the saved ordering of table-view context-menu commands: the base sorter gets a storage
 * built from TableViewContextMenuOrder.xml in the common settings folder, the logger, and a key
 * selector.
 */
using System.IO;
using Eldeza.Application;
using Eldeza.Container;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Sorter;
using Eldeza.TableView.Visualization.TreeItems;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.TableView.Visualization.Implementation.ContextMenu {
    /// <summary>
    /// There is one instance per scope tagged with the application lifetime tag, so a single
    /// storage object is created for each such instance.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]

    internal sealed class ConcurrentTableViewContextMenuSorter : ConcurrentSorterByOrderingFile<IContextMenuCommand<ITableViewTreeItem>> {
        /// <summary>
        /// The selector keys each command by its Id, and the stored ordering is matched against
        /// that value.
        /// </summary>
        public ConcurrentTableViewContextMenuSorter(IApplicationInformation applicationInformation, ILogger logger, ILifetime lifetime, IFactory<string, IConcurrentMenuGroupedOrderingStorage> menuGroupedOrderingStorageFactory) : base(menuGroupedOrderingStorageFactory.Create(lifetime, Path.Combine(applicationInformation.GetCommonSettingsFolder(), "TableViewContextMenuOrder.xml")), logger, command => command.Id) {
            Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
            Guard.ThrowIf.Argument.IsNull(menuGroupedOrderingStorageFactory, nameof(menuGroupedOrderingStorageFactory));
        }
    }
}
