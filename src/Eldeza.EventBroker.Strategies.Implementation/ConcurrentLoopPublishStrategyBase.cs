/*
 * Base for loop publish strategies. All publishing and subscriber management is forwarded to one
 * ConcurrentLoopPublisherList, which is built with the pause duration given by the derived class.
 * Publish routes arguments by target type, while PrepareSubscriber and RemoveSubscriberAsync
 * create and drop the per-subscriber publishers.
 */
using Eldeza.EventBroker;
using Eldeza.EventBroker.Diagnostics;
using Eldeza.Infrastructure.Model.Exceptions;
using Prisarix.Common.Guard;

namespace Eldeza.EventBroker.Strategies.Implementation;

internal abstract class ConcurrentLoopPublishStrategyBase : IConcurrentPublishStrategy
{
    readonly ConcurrentLoopPublisherList _publisherList;

    protected ConcurrentLoopPublishStrategyBase(
        IConcurrentExceptionLogger logger,
        IReadOnlyList<IConcurrentRaiseExecutorStrategyProvider> raiseExecutorStrategyProviders,
        TimeSpan pauseDuration)
    {
        ThrowIf.Argument.IsNull(logger);
        ThrowIf.Argument.IsNull(raiseExecutorStrategyProviders);

        // The pause duration is the only setting that differs between the derived strategies, and
        // it is fixed at construction.
        _publisherList = new ConcurrentLoopPublisherList(logger, raiseExecutorStrategyProviders, pauseDuration);
    }

    public void Publish(Type targetType, IReadOnlyList<EventArgs> argsList)
    {
        ThrowIf.Argument.IsNull(argsList);
        ThrowIf.Argument.IsNull(targetType);

        // The return value of TryAddMessages is ignored, so Publish reports nothing back to its
        // caller.
        _publisherList.TryAddMessages(targetType, argsList);
    }

    public void Publish(Type targetType, EventArgs args)
    {
        ThrowIf.Argument.IsNull(args);
        ThrowIf.Argument.IsNull(targetType);

        _publisherList.TryAddMessage(targetType, args);
    }

    public ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>
        PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>()
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        // No arguments to check; creation is left entirely to the publisher list.
        return _publisherList.PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>();
    }

    public Task RemoveSubscriberAsync<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
        ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriberHandle)
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        ThrowIf.Argument.IsNull(subscriberHandle);

        return _publisherList.RemoveSubscriberAsync(subscriberHandle);
    }
}
