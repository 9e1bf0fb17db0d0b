/*
 * Supplies the view clip reference parts of a cyclic dependency notifier. Cycle entries come from
 * the repository's view clip reference data, the target view is the parent, and the source views
 * in the cycle are the cyclic names. One instance is kept per lifetime scope tagged with
 * IProjectLifetimeTag.
 */
#nullable enable

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.Notification;
using Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies;

namespace Eldeza.ProjectErrorsNotification;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentViewClipReferenceCyclicDependenciesNotifier
	: ConcurrentCyclicDependenciesNotifier<IViewClipReferenceCyclicDependenciesData, IProjectViewClipReferenceCyclicDependenciesData>
{
	public ConcurrentViewClipReferenceCyclicDependenciesNotifier(IConcurrentClientRepository clientRepository, IConcurrentNotificationLog notificationLog)
		: base(clientRepository, notificationLog)
	{
		Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
		Guard.ThrowIf.Argument.IsNull(notificationLog, nameof(notificationLog));
	}

	protected override IReadOnlyList<IDataCacheEntry<IViewClipReferenceCyclicDependenciesData>> GetCyclicDependencies(IConcurrentClientRepository clientRepository)
	{
		Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
		return clientRepository.GetViewClipReferenceCyclicDependenciesData().CyclicDependencies;
	}

	protected override string GetParentName(IViewClipReferenceCyclicDependenciesData data)
	{
		Guard.ThrowIf.Argument.IsNull(data, nameof(data));
		return data.TargetViewName;
	}

	protected override IReadOnlySet<string> GetCyclicNames(IViewClipReferenceCyclicDependenciesData data)
	{
		Guard.ThrowIf.Argument.IsNull(data, nameof(data));
		// The source view names are wrapped by AsReadOnly so the result fits the declared
		// IReadOnlySet<string> return type.
		return data.CyclicSourceViewNames.AsReadOnly();
	}

	protected override string GetMessage(string parentName, string cyclicName)
	{
		Guard.ThrowIf.Argument.IsNull(parentName, nameof(parentName));
		Guard.ThrowIf.Argument.IsNull(cyclicName, nameof(cyclicName));
		// The parent (target) view name is passed first and the cyclic source name second, the
		// opposite order to the product notifier.
		return Resources.Strings.ViewClipReferenceCycleDetected(parentName, cyclicName);
	}
}
