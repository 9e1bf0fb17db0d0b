/*
 * Orders the general project explorer tree item context menu using
 * ProjectExplorerContextMenuOrder.xml from the common settings folder. The constructor builds that
 * file's storage through the injected factory, bound to the given lifetime, and gives it to
 * ConcurrentSorterByOrderingFile with the logger and an Id-based key.
 */
using Eldeza.Application;
using Eldeza.Container;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.Sorter;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System.IO;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentProjectExplorerCommandSorter : ConcurrentSorterByOrderingFile<IContextMenuCommand<IProjectExplorerTreeItem>>
{
    /// <summary>
    /// The file path is built from the common settings folder plus a fixed file name, and commands
    /// are looked up in it by their Id.
    /// </summary>
    public ConcurrentProjectExplorerCommandSorter(IApplicationInformation applicationInformation, ILogger logger, ILifetime lifetime, IFactory<string, IConcurrentMenuGroupedOrderingStorage> menuGroupedOrderingStorageFactory)
        : base(menuGroupedOrderingStorageFactory.Create(lifetime, Path.Combine(applicationInformation.GetCommonSettingsFolder(), "ProjectExplorerContextMenuOrder.xml")), logger, command => command.Id)
    {
        Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
        Guard.ThrowIf.Argument.IsNull(menuGroupedOrderingStorageFactory, nameof(menuGroupedOrderingStorageFactory));
    }
}
