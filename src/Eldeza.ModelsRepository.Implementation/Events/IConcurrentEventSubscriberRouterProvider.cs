/*
 * Declares two things: a provider that returns an event router for a given combination of topic,
 * argument type, publish strategy and raise strategy, and the router itself, which subscribes a
 * filtered action and returns a subscription handle.
 */
using Eldeza.EventBroker;
using System;

namespace Eldeza.ModelsRepository.Implementation.Events;

internal interface IConcurrentEventSubscriberRouterProvider
{
    IConcurrentEventSubscriberRouter<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>
        GetEventRouter<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>()
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy;
}

internal interface IConcurrentEventSubscriberRouter<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>: IConcurrentEventSubscriber
    where TEventArgs : EventArgs
    where TPublishStrategy : class, IPublishStrategy
    where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
{
    /// <summary>
    /// Keep the returned handle so that Unsubscribe can be called on it later.
    /// </summary>
    IEventSubscription Subscribe(
        Predicate<EventMessage<TEventArgs>>                     filterPredicate,
        Action<EventPack<TEventArgs>>                           action );
}
