/*
 * Fans one applier-level subscription out to many actions that are added and removed at run time.
 * The constructor hooks OnRaise to the applier for the given lifetime, and Subscribe stores each
 * action under a fresh subscription object. OnRaise hands each event pack to every entry that is
 * still enabled. A per-entry lock and an in-flight counter let Unsubscribe block until the running
 * calls of that action finish.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using Eldeza.Container;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Subscriptions;
using Guard;

namespace Eldeza.ModelsRepository.Implementation.Events;

internal sealed class ConcurrentEventSubscriberRouter<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> :
	IConcurrentEventSubscriberRouter<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>
	where TEventArgs : EventArgs
	where TPublishStrategy : class, IPublishStrategy
	where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
{
	public ConcurrentEventSubscriberRouter(IAsyncLifetime lifetime, IConcurrentActionEventSubscriptionApplier actionSubscriptionApplier)
	{
		ThrowIf.Argument.IsNull(actionSubscriptionApplier, nameof(actionSubscriptionApplier));
		ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
		actionSubscriptionApplier.Subscribe<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(lifetime, OnRaise);
	}

	#region IConcurrentEventSubscriberRouter<TEventArgs, TPublishStrategy,TRaiseExecutorStrategy> Members

	public IEventSubscription Subscribe(
		Predicate<EventMessage<TEventArgs>> filterPredicate,
		Action<EventPack<TEventArgs>> action)
	{
		ThrowIf.Argument.IsNull(filterPredicate, nameof(filterPredicate));
		ThrowIf.Argument.IsNull(action, nameof(action));
		// The new subscription object is the dictionary key, and EventSubscription keeps default
		// reference equality, so TryAdd always succeeds and each Subscribe call gets its own
		// entry.
		var subscription = new EventSubscription(Unsubscribe);

		var subscriptionInfo = new ActionWithFilterPredicateInvokeCounter<TEventArgs>(new ActionWithFilterPredicate<TEventArgs>(filterPredicate, action));
		_subscriptions.TryAdd(subscription, subscriptionInfo);

		return subscription;
	}

	#endregion

	private void Unsubscribe(IEventSubscription eventSubscription)
	{
		if (_subscriptions.TryGetValue(eventSubscription, out var toRemove))
		{
			// Clearing CanInvoke under the lock stops OnRaise from starting new calls. The wait
			// then lasts until the last running call brings InvokeCount to zero and pulses.
			lock (toRemove)
			{
				toRemove.CanInvoke = false;
				while (toRemove.InvokeCount > 0)
				{
					Monitor.Wait(toRemove);
				}
			}
		}

		_subscriptions.TryRemove(eventSubscription, out _);
	}

	private void OnRaise(EventPack<TEventArgs> eventPack)
	{
		// Values is a snapshot, so subscriptions added during a raise are first seen on the next
		// one.
		foreach (var subscription in _subscriptions.Values)
		{
			lock (subscription)
			{
				if (subscription.CanInvoke is false)
				{
					continue;
				}

				++subscription.InvokeCount;
			}
			// The action runs outside the lock, so a slow action does not hold up other raises.
			subscription.Action.Invoke(eventPack);

			lock (subscription)
			{
				--subscription.InvokeCount;
				if (subscription.InvokeCount is 0 && subscription.CanInvoke is false)
				{
					Monitor.Pulse(subscription);
				}
			}
		}
	}

	private readonly ConcurrentDictionary<IEventSubscription, ActionWithFilterPredicateInvokeCounter<TEventArgs>> _subscriptions = new();
}
