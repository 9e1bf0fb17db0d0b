/*
 * Orders the property page context menu items according to an ordering file in the common settings
 * folder. Each item is matched by its CommandId. One instance is shared within each application
 * lifetime scope. The ordering storage is created through the factory, tied to the injected
 * lifetime, and handed to the base sorter together with the logger.
 */
using System.IO;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Sorter;
using Prisarix.Common.Logging;
using Prisarix.Common.Guard;
using Eldeza.Application;
using Eldeza.Container;

namespace Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders
{
	[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
	internal sealed class ConcurrentPropertyPageContextMenuSorter : ConcurrentSorterByOrderingFile<IContextMenuItemProvider>
	{
		public ConcurrentPropertyPageContextMenuSorter(IApplicationInformation applicationInformation, ILogger logger, ILifetime lifetime,
			IFactory<string, IConcurrentMenuGroupedOrderingStorage> menuGroupedOrderingStorageFactory)
			: base(menuGroupedOrderingStorageFactory.Create(lifetime, Path.Combine(applicationInformation.GetCommonSettingsFolder(), "PropertyPageContextContextMenuOrder.xml")), logger, command => command.CommandId)
		{
			Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			Guard.ThrowIf.Argument.IsNull(lifetime, nameof (lifetime));
			Guard.ThrowIf.Argument.IsNull(menuGroupedOrderingStorageFactory, nameof (menuGroupedOrderingStorageFactory));
		}
	}
}
