/*
 * Declares a subscription that registers an action for event packs whose messages pass a filter,
 * with the topic, publish strategy and raise strategy chosen by type arguments.
 */
using Eldeza.EventBroker;
using System;

namespace Eldeza.ModelsRepository.Implementation.Events;

internal interface IConcurrentEventRouterInternal
{
    void Subscribe<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
        Predicate<EventMessage<TEventArgs>>       filterPredicate,
        Action<EventPack<TEventArgs>>             action)
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy;
}
