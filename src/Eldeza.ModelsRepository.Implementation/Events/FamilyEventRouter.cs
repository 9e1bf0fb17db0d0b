/*
 * Family front end that turns typed subscribe calls into field-level subscriptions on a
 * RepositoryEventRouter for IFamily, built with the same strategy types.
 */
using System;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Events;
using Eldeza.ModelsRepository.Families;
using Eldeza.Utils;
using Guard;

namespace Eldeza.ModelsRepository.Implementation.Events;

internal sealed class FamilyEventRouter<TPublishStrategy, TRaiseExecutorStrategy> : IFamilyEventRouter
	where TPublishStrategy : class, IPublishStrategy
	where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
{
	private readonly RepositoryEventRouter<IFamily, TPublishStrategy, TRaiseExecutorStrategy> _eventRouter;

	#region IFamilyEventRouter Members

	public IFamilyEventRouter SubscribeOnChangePropertiesOrder(Action<EventPack<DataProvider.Events.PropertyChangedEventArgs>> action)
	{
		ThrowIf.Argument.IsNull(action, nameof(action));

		// Subscribes the action to property changes of the PropertiesOrder field. Returning this
		// lets several subscriptions be chained.
		_eventRouter.OnProperty(action, FamilyDataFieldIds.PropertiesOrder);

		return this;
	}

	#endregion

	internal FamilyEventRouter(IConcurrentEventRouterInternal eventRouterInternal)
	{
		ThrowIf.Argument.IsNull(eventRouterInternal, nameof(eventRouterInternal));
		// Each family router owns its own RepositoryEventRouter over the internal router passed
		// in.
		_eventRouter = new RepositoryEventRouter<IFamily,TPublishStrategy, TRaiseExecutorStrategy>(eventRouterInternal);
	}
}
