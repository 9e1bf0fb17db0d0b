using System.IO;
using Eldeza.Application;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Sorter;
using Prisarix.Common.Logging;

namespace Eldeza.TableView.DataVisualisation.ContextMenu;

/// <summary>
/// Orders the table view grid's context menu items by the ordering file in the common settings folder, matching them by
/// command name (written like the property page's context menu sorter).
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentTableViewGridContextMenuSorter : ConcurrentSorterByOrderingFile<ITableViewGridContextMenuItemProvider>
{
    public ConcurrentTableViewGridContextMenuSorter(IApplicationInformation applicationInformation, ILogger logger, ILifetime lifetime,
        IFactory<string, IConcurrentMenuGroupedOrderingStorage> menuGroupedOrderingStorageFactory)
        : base(menuGroupedOrderingStorageFactory.Create(lifetime, Path.Combine(applicationInformation.GetCommonSettingsFolder(), "TableViewGridContextMenuOrder.xml")), logger,
            provider => provider.CommandName)
    {
        Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
        Guard.ThrowIf.Argument.IsNull(menuGroupedOrderingStorageFactory, nameof(menuGroupedOrderingStorageFactory));
    }
}
