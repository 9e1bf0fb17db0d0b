/*
 * Supplies the product-specific parts of a cyclic dependency notifier. The base class gets the
 * repository and the notification log. These overrides tell it where the cycle entries come from,
 * which name is the parent, which names close a cycle and how the message reads. One instance is
 * kept per lifetime scope tagged with IProjectLifetimeTag.
 */
#nullable enable

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.Notification;
using Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies;
using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ProjectErrorsNotification;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductCyclicDependenciesNotifier
	: ConcurrentCyclicDependenciesNotifier<IProductCyclicDependenciesData, IProjectProductCyclicDependenciesData>
{
	public ConcurrentProductCyclicDependenciesNotifier(IConcurrentClientRepository clientRepository, IConcurrentNotificationLog notificationLog)
		: base(clientRepository, notificationLog)
	{
		Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
		Guard.ThrowIf.Argument.IsNull(notificationLog, nameof(notificationLog));
	}

	protected override IReadOnlyList<IDataCacheEntry<IProductCyclicDependenciesData>> GetCyclicDependencies(IConcurrentClientRepository clientRepository)
	{
		Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
		// Returns the cache entries exactly as listed in the repository's product cyclic
		// dependency data, with no filtering.
		return clientRepository.GetCyclicDependenciesData().CyclicDependencies;
	}

	protected override string GetParentName(IProductCyclicDependenciesData data)
	{
		Guard.ThrowIf.Argument.IsNull(data, nameof(data));
		return data.ParentProductName;
	}

	protected override IReadOnlySet<string> GetCyclicNames(IProductCyclicDependenciesData data)
	{
		Guard.ThrowIf.Argument.IsNull(data, nameof(data));
		return data.DependencyProductNames;
	}

	protected override string GetMessage(string parentName, string cyclicName)
	{
		Guard.ThrowIf.Argument.IsNull(parentName, nameof(parentName));
		Guard.ThrowIf.Argument.IsNull(cyclicName, nameof(cyclicName));
		// The cyclic product name is passed first and the parent name second, the opposite order
		// to the view clip reference notifier.
		return Resources.Strings.CyclicDependencyDetected(cyclicName, parentName);
	}
}
