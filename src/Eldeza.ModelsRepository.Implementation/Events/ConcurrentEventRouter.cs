/*
 * Records the subscriptions made by one subscriber so they can be cancelled together. Subscribe
 * asks the shared provider for the router that matches the topic, argument type and strategy pair,
 * subscribes the filter and callback there, and keeps the returned handle in a bag. UnsubscribeAll
 * later cancels every kept handle. Each public call runs inside a dispose blocker scope taken from
 * the base class.
 */
using System.Collections.Concurrent;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.Events;
using Prisarix.Scaffolding;

namespace Eldeza.ModelsRepository.Implementation.Events;

internal sealed class ConcurrentEventRouter :
    ConcurrentDisposable,
    IConcurrentEventRouterInternal,
    IConcurrentEventRouter
{
    private readonly IConcurrentEventSubscriberRouterProvider _eventSubscriberRouterProvider;
    /// <summary>
    /// ConcurrentBag lets Subscribe add handles from several threads. Handles stay in the bag after
    /// UnsubscribeAll and are dropped only when the router is disposed.
    /// </summary>
    private readonly ConcurrentBag<IEventSubscription> _subscriptions = new();

    public ConcurrentEventRouter(IConcurrentEventSubscriberRouterProvider eventSubscriberRouterProvider)
    {
        _eventSubscriberRouterProvider = eventSubscriberRouterProvider;
    }

    public void Subscribe<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
        Predicate<
            EventMessage<TEventArgs>>
            filterPredicate,
        Action<
            EventPack<TEventArgs>>
            action)
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        using var disposeBlockerScope = BeginDisposeBlockerScopeOrThrow();

        var eventRouter = _eventSubscriberRouterProvider
            .GetEventRouter<
                TEventTopic,
                TEventArgs,
                TPublishStrategy, TRaiseExecutorStrategy>();

        _subscriptions.Add(
            eventRouter.Subscribe(filterPredicate, action));
    }

    public void UnsubscribeAll()
    {
        using var disposeBlockerScope = BeginDisposeBlockerScopeOrThrow();

        foreach (var subscription in _subscriptions)
        {
            subscription.Unsubscribe();
        }
    }

    public IEventRouterStrategy With<TPublishStrategy, TRaiseExecutorStrategy>()
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        using var disposeBlockerScope = BeginDisposeBlockerScopeOrThrow();

        return new EventRouterStrategy<TPublishStrategy, TRaiseExecutorStrategy>(this);
    }

    /// <summary>
    /// This only forgets the handles and does not unsubscribe them, so UnsubscribeAll must run
    /// first or the subscriptions stay live in the per-topic routers.
    /// </summary>
    protected override void FreeManagedResources()
    {
        _subscriptions.Clear();
    }
}
