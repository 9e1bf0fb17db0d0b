/*
 * Hands out one shared router per combination of topic, event-args and strategy types within the
 * application lifetime scope. Routers are kept by their closed generic type and built lazily with
 * the provider's lifetime and applier. Building a router is what subscribes it to the applier.
 */
using System;
using System.Collections.Concurrent;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Subscriptions;
using Guard;

namespace Eldeza.ModelsRepository.Implementation.Events;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentEventSubscriberRouterProvider :
	IConcurrentEventSubscriberRouterProvider
{
	private readonly IAsyncLifetime _lifetime;
	private readonly IConcurrentActionEventSubscriptionApplier _actionSubscriptionApplier;
	/// <summary>
	/// Keyed by the closed router type: topic T, args A and strategies P and R map to
	/// ConcurrentEventSubscriberRouter&lt;T, A, P, R&gt;. Values are held as object because each
	/// key has a different router type.
	/// </summary>
	private readonly ConcurrentDictionary<Type, Lazy<object>> _routers = new();

	public ConcurrentEventSubscriberRouterProvider(IAsyncLifetime lifetime, IConcurrentActionEventSubscriptionApplier actionSubscriptionApplier)
	{
		ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
		ThrowIf.Argument.IsNull(actionSubscriptionApplier, nameof(actionSubscriptionApplier));
		_lifetime = lifetime;
		_actionSubscriptionApplier = actionSubscriptionApplier;
	}

	#region IConcurrentEventSubscriberRouterProvider Members

	/// <summary>
	/// Every call for the same combination returns the one router made for it, hooked to the applier
	/// once for the lifetime; its subscribers come and go through Subscribe and Unsubscribe.
	/// </summary>
	public IConcurrentEventSubscriberRouter<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> GetEventRouter<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>()
		where TEventArgs : EventArgs
		where TPublishStrategy : class, IPublishStrategy
		where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
	{
		// GetOrAdd may run its factory twice in a race, but only one Lazy is stored and its Value
		// is built once. Without the Lazy, two racing calls could each build a router and each
		// subscribe to the applier.
		return (IConcurrentEventSubscriberRouter<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>)_routers.GetOrAdd(
			typeof(ConcurrentEventSubscriberRouter<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>),
			_ => new Lazy<object>(() => new ConcurrentEventSubscriberRouter<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(_lifetime, _actionSubscriptionApplier))).Value;
	}

	#endregion
}
