/*
 * Binds one pair of publish and raise-executor strategy types to four repository object kinds.
 * Each For* method wraps the shared internal router in a router for products, instances, views or
 * families, passing the strategy types on as type arguments.
 */
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.Events;
using Guard;

namespace Eldeza.ModelsRepository.Implementation.Events;

internal sealed class EventRouterStrategy<TPublishStrategy, TRaiseExecutorStrategy> :
	IEventRouterStrategy
	where TPublishStrategy : class, IPublishStrategy
	where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
{
	private readonly IConcurrentEventRouterInternal _eventRouterInternal;

	#region IEventRouterStrategy Members

	public EventRouterStrategy(IConcurrentEventRouterInternal eventRouterInternal)
	{
		ThrowIf.Argument.IsNull(eventRouterInternal, nameof(eventRouterInternal));
		_eventRouterInternal = eventRouterInternal;
	}

	/// <summary>
	/// Each call builds a new router object, and all of them share the same internal router.
	/// </summary>
	public IProductEventRouter ForProducts() => new ProductEventRouter<TPublishStrategy, TRaiseExecutorStrategy>(_eventRouterInternal);

	public IInstanceEventRouter ForInstances() => new InstanceEventRouter<TPublishStrategy, TRaiseExecutorStrategy>(_eventRouterInternal);

	public IViewEventRouter ForViews() => new ViewEventRouter<TPublishStrategy, TRaiseExecutorStrategy>(_eventRouterInternal);

	public IFamilyEventRouter ForFamilies() => new FamilyEventRouter<TPublishStrategy, TRaiseExecutorStrategy>(_eventRouterInternal);

	#endregion
}
