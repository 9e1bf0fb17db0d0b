using System;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Subscriptions;
using Guard;

namespace Eldeza.ModelsRepository.Implementation.Events;

/// <summary>
/// One provider per application-lifetime scope, shared by everyone who asks for a router.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentEventSubscriberRouterProvider :
	IConcurrentEventSubscriberRouterProvider
{
	private readonly IAsyncLifetime _lifetime;
	private readonly IConcurrentActionEventSubscriptionApplier _actionSubscriptionApplier;

	public ConcurrentEventSubscriberRouterProvider(IAsyncLifetime lifetime, IConcurrentActionEventSubscriptionApplier actionSubscriptionApplier)
	{
		ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
		ThrowIf.Argument.IsNull(actionSubscriptionApplier, nameof(actionSubscriptionApplier));
		_lifetime = lifetime;
		_actionSubscriptionApplier = actionSubscriptionApplier;
	}

	#region IConcurrentEventSubscriberRouterProvider Members

	/// <summary>
	/// Every call returns a new router with its own subscriber list and its own subscription to the
	/// applier.
	/// </summary>
	public IConcurrentEventSubscriberRouter<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> GetEventRouter<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>()
		where TEventArgs : EventArgs
		where TPublishStrategy : class, IPublishStrategy
		where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
	{
		return new ConcurrentEventSubscriberRouter<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(_lifetime, _actionSubscriptionApplier);
	}

	#endregion
}
