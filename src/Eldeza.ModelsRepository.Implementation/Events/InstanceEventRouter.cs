/*
 * Instance front end over a RepositoryEventRouter for IProductInstance. Its methods attach actions
 * to additions to and removals from an instance's Families reference collection, and they return
 * this for chaining.
 */
using System;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Events;
using Eldeza.ModelsRepository.Products;
using Eldeza.Utils;
using Guard;

namespace Eldeza.ModelsRepository.Implementation.Events;

internal sealed class InstanceEventRouter<TPublishStrategy, TRaiseExecutorStrategy> : IInstanceEventRouter
	where TPublishStrategy : class, IPublishStrategy
	where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
{
	private readonly RepositoryEventRouter<IProductInstance, TPublishStrategy, TRaiseExecutorStrategy> _eventRouter;

	#region IInstanceEventRouter Members

	public IInstanceEventRouter SubscribeOnAddFamilies(Action<EventPack<ReferenceCollectionFieldItemAddedEventArgs>> action)
	{
		ThrowIf.Argument.IsNull(action, nameof(action));

		_eventRouter.OnReferenceCollection(action, ProductInstanceDataFieldIds.Families);

		return this;
	}

	public IInstanceEventRouter SubscribeOnRemoveFamilies(Action<EventPack<ReferenceCollectionFieldItemRemovedEventArgs>> action)
	{
		ThrowIf.Argument.IsNull(action, nameof(action));

		// Both methods pass the same Families field id; only the event-args type of the action
		// differs between them.
		_eventRouter.OnReferenceCollection(action, ProductInstanceDataFieldIds.Families);

		return this;
	}

	#endregion

	internal InstanceEventRouter(IConcurrentEventRouterInternal eventRouterInternal)
	{
		ThrowIf.Argument.IsNull(eventRouterInternal, nameof(eventRouterInternal));
		_eventRouter = new RepositoryEventRouter<IProductInstance,TPublishStrategy, TRaiseExecutorStrategy>(eventRouterInternal);
	}
}
