using System.IO;

using Eldeza.Application;
using Eldeza.Container;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.Sorter;

using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ContextMenu;

/// <summary>
/// Orders the DWG view template tree's context menu commands by the ordering file in the common
/// settings folder (keyed by command id); one instance per application lifetime.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentDwgViewTemplateContextMenuSorter : ConcurrentSorterByOrderingFile<IContextMenuCommand<IDwgViewTemplateTreeItem>>
{
    /// <summary>
    /// Reads the order from DwgViewTemplateContextMenuOrder.xml in the common settings folder.
    /// </summary>
    public ConcurrentDwgViewTemplateContextMenuSorter(IApplicationInformation applicationInformation, ILogger logger, ILifetime lifetime, IFactory<string, IConcurrentMenuGroupedOrderingStorage> menuGroupedOrderingStorageFactory)
        : base(menuGroupedOrderingStorageFactory.Create(lifetime, Path.Combine(applicationInformation.GetCommonSettingsFolder(), "DwgViewTemplateContextMenuOrder.xml")), logger, command => command.Id)
    {
        Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
        Guard.ThrowIf.Argument.IsNull(menuGroupedOrderingStorageFactory, nameof(menuGroupedOrderingStorageFactory));
    }
}
