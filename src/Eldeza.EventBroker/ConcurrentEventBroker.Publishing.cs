/*
 * Publishing sends each message or batch to every registered publish strategy in turn. Preparing
 * and removing a subscriber place goes only to the strategy found under the TPublishStrategy
 * marker type.
 */
namespace Eldeza.EventBroker;

/// <summary>
/// Publishing goes to every publish strategy, each of which hands the messages to its own
/// subscribers; a subscriber place is prepared in, and removed from, the strategy the subscriber
/// names by its marker interface.
/// </summary>
internal sealed partial class ConcurrentEventBroker
{
    public void Publish(Type targetType, EventArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(targetType);
        Guard.ThrowIf.Argument.IsNull(args);
        ThrowIfDisposed();

        foreach (var strategy in _publishStrategies.Values)
        {
            strategy.Publish(targetType, args);
        }
    }

    public void Publish(Type targetType, IReadOnlyList<EventArgs> argsList)
    {
        Guard.ThrowIf.Argument.IsNull(targetType);
        Guard.ThrowIf.Argument.IsNull(argsList);
        ThrowIfDisposed();

        // An empty batch returns before any strategy is called, so strategies never get an empty
        // list from here; the null and disposal checks still run first.
        if (argsList.Count == 0)
        {
            return;
        }

        foreach (var strategy in _publishStrategies.Values)
        {
            strategy.Publish(targetType, argsList);
        }
    }

    public ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>
        PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>()
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        ThrowIfDisposed();

        return GetStrategy(typeof(TPublishStrategy))
            .PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>();
    }

    public Task RemoveSubscriberAsync<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
        ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriberHandle)
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        // Unlike PrepareSubscriber, this does not call ThrowIfDisposed before looking up the
        // strategy.
        Guard.ThrowIf.Argument.IsNull(subscriberHandle);

        return GetStrategy(typeof(TPublishStrategy)).RemoveSubscriberAsync(subscriberHandle);
    }

    private IConcurrentPublishStrategy GetStrategy(Type markInterface)
    {
        // The lookup uses the marker interface type itself. A marker with no registered strategy
        // throws InvalidOperationException rather than yielding null.
        if (!_publishStrategies.TryGetValue(markInterface, out var strategy))
        {
            throw new InvalidOperationException($"No publish strategy is registered for {markInterface}.");
        }

        return strategy;
    }
}
