/*
 * Turns each batch of drawable-object cache change events into one InstancesChanged notification
 * carrying the changed instance ids. The event is raised synchronously inside OnRaise, and OnRaise
 * then returns an already completed task.
 */
using System.Collections.Immutable;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ParametricModeling.DataDefinition;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.CadViewDocuments.Synchronization;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class
	ConcurrentDrawableObjectDataCacheChangeNotifier : IConcurrentInstanceUpdateNotifier,
	IConcurrentEventSubscriber<IDataCacheEntry<IDrawableObjectData>, AnyLevelDataCacheChangedEventArgs,
		IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
{
	public event EventHandler<ConstantSet<InstanceId>>? InstancesChanged;

	public Task OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
	{
		Guard.ThrowIf.Argument.IsNull(pack);

		// The ids go into a set, so an instance changed several times in one pack is reported
		// once. An empty pack still raises the event, with an empty set.
		InstancesChanged?.Invoke(this, pack.Select(m => m.EventArgs.InstanceId).ToConstantSet());

		return Task.CompletedTask;
	}
}
