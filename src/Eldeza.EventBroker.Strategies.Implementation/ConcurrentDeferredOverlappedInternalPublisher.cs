/*
 * Gives one subscriber an event publisher where every Raise starts its own push and does not wait
 * for earlier pushes, so several pushes can be in flight at once. Raise turns the arguments into
 * an event pack, counts the push and hands the pack to the subscriber's PushMessagesAsync.
 * PushMessagesAsync decrements the shared counter when it finishes. DisposeAsync blocks new pushes
 * and then waits for that counter to reach zero. SetSubscriber must be called before Raise, and
 * CanRaise reports whether both conditions hold.
 */
using Eldeza.EventBroker;
using Eldeza.EventBroker.Diagnostics;
using Eldeza.Infrastructure.Model.Exceptions;
using Prisarix.Common.Guard;

namespace Eldeza.EventBroker.Strategies.Implementation;

internal sealed class ConcurrentDeferredOverlappedInternalPublisher<
    TEventTopic,
    TEventArgs,
    TPublishStrategy,
    TRaiseExecutorStrategy>
    : IConcurrentDeferredOverlappedInternalPublisher<
        TEventTopic,
        TEventArgs,
        TPublishStrategy,
        TRaiseExecutorStrategy>
    where TEventArgs : EventArgs
    where TPublishStrategy : class, IPublishStrategy
    where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
{
    readonly IConcurrentExceptionLogger _logger;
    readonly IConcurrentRaiseExecutorStrategy _executorStrategy;
    /// <summary>
    /// Guards _disposing and the increment of the push counter, so these two always change in a
    /// fixed order relative to each other.
    /// </summary>
    readonly object _syncRoot = new();
    /// <summary>
    /// Counts pushes that have started but not finished; PushMessagesAsync decrements it in its
    /// finally block.
    /// </summary>
    readonly InterlockedCounter _pushingMessagesCounter = new();

    IConcurrentEventSubscriber<
        TEventTopic,
        TEventArgs,
        TPublishStrategy,
        TRaiseExecutorStrategy>? _subscriber;

    bool _disposing;

    internal ConcurrentDeferredOverlappedInternalPublisher(
        IConcurrentExceptionLogger logger,
        IConcurrentRaiseExecutorStrategy executorStrategy)
    {
        ThrowIf.Argument.IsNull(logger);
        ThrowIf.Argument.IsNull(executorStrategy);

        _logger = logger;
        _executorStrategy = executorStrategy;
    }

    public void SetSubscriber(
        IConcurrentEventSubscriber<
            TEventTopic,
            TEventArgs,
            TPublishStrategy,
            TRaiseExecutorStrategy> subscriber)
    {
        ThrowIf.Argument.IsNull(subscriber);

        // Only one subscriber is allowed, and this check is not taken under _syncRoot.
        if (_subscriber is not null)
        {
            throw new InvalidOperationException("Subscriber already set");
        }

        _subscriber = subscriber;
    }

    public void Raise(ReadOnlySpan<EventArgs> args)
    {
        if (args.Length == 0)
        {
            return;
        }

        lock (_syncRoot)
        {
            if (_disposing)
            {
                return;
            }

            // The increment happens under the same lock that DisposeAsync uses to set _disposing.
            // Once disposal has begun, no new push can be counted, so WaitForZeroAsync waits only
            // for pushes that had already started.
            _pushingMessagesCounter.Increment();
        }

        var eventMessageItems = new List<EventMessage<TEventArgs>>(args.Length);

        foreach (var arg in args)
        {
            // Arguments that are not TEventArgs are dropped without an error. For example, 3
            // arguments with one foreign type give a pack of 2, and that pack count is what
            // diagnostics report.
            if (arg is TEventArgs typedArg)
            {
                eventMessageItems.AddMessage(typedArg);
            }
        }

        var eventPack = EventPack.Create(eventMessageItems);

        EventBrokerDiagnostics.Listener?.OnMessagesQueued(this, eventPack.Count);

        PushMessages(eventPack);
    }

    private void PushMessages(EventPack<TEventArgs> eventPack)
    {
        ThrowIf.Field.IsNull(_subscriber);

        // The returned task is discarded and never awaited, so Raise returns while the push may
        // still be running; completion is tracked only through the counter.
        _subscriber.PushMessagesAsync(
            eventPack,
            _executorStrategy,
            _logger,
            _pushingMessagesCounter,
            this);
    }

    public ValueTask DisposeAsync()
    {
        lock (_syncRoot)
        {
            if (_disposing)
            {
                return ValueTask.CompletedTask;
            }

            _disposing = true;
        }

        // Completes once every counted push has decremented the counter. A second call returns an
        // already completed task without waiting.
        return _pushingMessagesCounter.WaitForZeroAsync();
    }

    /// <summary>
    /// A new definition is built from the topic and argument types on every read.
    /// </summary>
    public PublisherDefinition Definition => new(typeof(TEventTopic), typeof(TEventArgs));

    public bool CanRaise
    {
        get
        {
            lock (_syncRoot)
            {
                return _subscriber is not null && !_disposing;
            }
        }
    }
}
