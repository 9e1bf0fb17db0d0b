/*
 * Orders the product structure item context menu from an ordering file. The constructor has the
 * injected factory create the ordering storage for ProductStructureContextMenuOrder.xml in the
 * common settings folder, bound to the given lifetime. It passes that storage, the logger and a
 * selector keying commands by Id to ConcurrentSorterByOrderingFile, which does the sorting.
 */
using Eldeza.Application;
using Eldeza.Container;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Product.Gui.ViewModels;
using Eldeza.Sorter;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System.IO;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentProductStructureContextMenuSorter : ConcurrentSorterByOrderingFile<IContextMenuCommand<ProductStructureItem>>
{
    /// <summary>
    /// The key selector means a command's position in the file depends only on its Id string.
    /// </summary>
    public ConcurrentProductStructureContextMenuSorter(IApplicationInformation applicationInformation, ILogger logger, ILifetime lifetime,
        IFactory<string, IConcurrentMenuGroupedOrderingStorage> menuGroupedOrderingStorageFactory)
        : base(menuGroupedOrderingStorageFactory.Create(lifetime, Path.Combine(applicationInformation.GetCommonSettingsFolder(), "ProductStructureContextMenuOrder.xml")), logger, command => command.Id)
    {
        Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
        Guard.ThrowIf.Argument.IsNull(menuGroupedOrderingStorageFactory, nameof(menuGroupedOrderingStorageFactory));
    }
}
