/*
 * Gives one subscriber a publisher that queues messages in an unbounded channel and delivers them
 * in batches from one background loop. The loop starts when SetSubscriber runs. It waits for a
 * message, pauses for the configured duration, then drains everything queued into a single pack.
 * That pack goes to the subscriber through the executor strategy. Add can be called from any
 * thread; the volatile _disposing flag and the async lock coordinate it with DisposeAsync.
 * DisposeAsync stops the loop, completes the channel and waits for the loop to end.
 */
using System.Threading.Channels;
using Eldeza.AsyncEx;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Diagnostics;
using Eldeza.Infrastructure.Model.Exceptions;
using Prisarix.Common.Guard;

namespace Eldeza.EventBroker.Strategies.Implementation;

internal sealed class ConcurrentLoopInternalPublisher<
        TEventTopic,
        TEventArgs,
        TPublishStrategy,
        TRaiseExecutorStrategy>
    : IConcurrentLoopInternalPublisher<
        TEventTopic,
        TEventArgs,
        TPublishStrategy,
        TRaiseExecutorStrategy>
    where TEventArgs : EventArgs
    where TPublishStrategy : class, IPublishStrategy
    where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
{
    readonly IConcurrentExceptionLogger _logger;
    readonly IConcurrentRaiseExecutorStrategy _raiseExecutorStrategy;
    /// <summary>
    /// Marked single-reader because only LoopAsync reads from it.
    /// </summary>
    readonly Channel<EventMessage<TEventArgs>> _channel;
    readonly TimeSpan _pauseDuration;
    readonly CancellationTokenSource _cancellationTokenSource = new();
    readonly AsyncLock _syncRoot = new();

    Task? _task;

    IConcurrentEventSubscriber<
        TEventTopic,
        TEventArgs,
        TPublishStrategy,
        TRaiseExecutorStrategy>? _subscriber;

    /// <summary>
    /// Volatile because Add and LoopAsync read it without taking _syncRoot.
    /// </summary>
    private volatile bool _disposing;

    public ConcurrentLoopInternalPublisher(
        IConcurrentExceptionLogger logger,
        IConcurrentRaiseExecutorStrategy raiseExecutorStrategy,
        TimeSpan pauseDuration)
    {
        ThrowIf.Argument.IsNull(logger);
        ThrowIf.Argument.IsNull(raiseExecutorStrategy);

        _logger = logger;
        _raiseExecutorStrategy = raiseExecutorStrategy;
        _pauseDuration = pauseDuration;

        _channel = Channel.CreateUnbounded<EventMessage<TEventArgs>>(
            new UnboundedChannelOptions { SingleReader = true }
        );
    }

    public void SetSubscriber(IConcurrentEventSubscriber<
        TEventTopic,
        TEventArgs,
        TPublishStrategy,
        TRaiseExecutorStrategy> subscriber)
    {
        ThrowIf.Argument.IsNull(subscriber);

        using (_syncRoot.Lock())
        {
            if (_disposing)
            {
                // A call made after disposal has begun is ignored and starts no loop.
                return;
            }

            if (_subscriber is not null)
            {
                throw new InvalidOperationException("Subscriber already set");
            }

            _subscriber = subscriber;
            // The loop starts exactly once, together with the only subscriber assignment.
            _task = Task.Run(LoopAsync);
        }
    }

    public void Add(IReadOnlyList<EventArgs> argsList)
    {
        if (_disposing)
        {
            return;
        }

        // The null check comes after the disposal check, so a disposed publisher ignores even a
        // null list.
        ThrowIf.Argument.IsNull(argsList);

        // The full count is reported before writing, even if a later write fails.
        EventBrokerDiagnostics.Listener?.OnMessagesQueued(this, argsList.Count);

        var success = true;

        for (var i = 0; i < argsList.Count; i++)
        {
            // A wrong argument type throws InvalidCastException here. Messages from the list that
            // were already written stay queued.
            var message = new EventMessage<TEventArgs>((TEventArgs)argsList[i]);

            // On an unbounded channel TryWrite fails only after the writer is completed, which
            // here happens only inside DisposeAsync.
            if (!_channel.Writer.TryWrite(message))
            {
                success = false;
                break;
            }
        }

        if (success)
        {
            return;
        }

        // Taking the lock waits for a running DisposeAsync to finish. A write that failed because
        // of disposal is then dropped silently; any other failure throws.
        using (_syncRoot.Lock())
        {
            if (!_disposing)
            {
                throw new InvalidOperationException(
                    $"Can't add {typeof(TEventTopic)}:{typeof(TEventArgs)} to {_channel}");
            }
        }
    }

    public void Add(EventArgs args)
    {
        if (_disposing)
        {
            return;
        }

        ThrowIf.Argument.IsNull(args);

        var message = new EventMessage<TEventArgs>((TEventArgs)args);

        EventBrokerDiagnostics.Listener?.OnMessagesQueued(this, 1);

        if (_channel.Writer.TryWrite(message))
        {
            return;
        }

        using (_syncRoot.Lock())
        {
            if (!_disposing)
            {
                throw new InvalidOperationException(
                    $"Can't add {typeof(TEventTopic)}:{typeof(TEventArgs)} to {_channel}");
            }
        }
    }

    private async Task LoopAsync()
    {
        ThrowIf.Field.IsNull(_subscriber);

        while (!_disposing)
        {
            try
            {
                // A false result means the channel is completed and empty. The loop then re-checks
                // _disposing, which DisposeAsync sets before completing the channel, so the loop
                // exits.
                if (!await _channel.Reader.WaitToReadAsync(_cancellationTokenSource.Token).ConfigureAwait(false))
                {
                    continue;
                }

                // The pause lets messages written meanwhile join the same batch. With 100 ms,
                // messages arriving within 100 ms of the first are raised together; with zero, the
                // delay finishes at once.
                await Task.Delay(_pauseDuration, _cancellationTokenSource.Token).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                break;
            }

            var eventMessageItems = new List<EventMessage<TEventArgs>>();

            // The batch is never empty, because WaitToReadAsync reported data and no other reader
            // can take it.
            while (true)
            {
                if (!_channel.Reader.TryRead(out var eventMessage))
                {
                    break;
                }

                eventMessageItems.Add(eventMessage);
            }

            var eventPack = EventPack.Create(eventMessageItems);

            try
            {
                await _raiseExecutorStrategy.InvokeAsync(
                        () => _subscriber.OnRaiseWithDiagnostics(eventPack),
                        _cancellationTokenSource.Token)
                    .ConfigureAwait(false);
            }
            catch (OperationCanceledException) when (_cancellationTokenSource.IsCancellationRequested)
            {
                // Only cancellation from this publisher's own token stops the loop. Other
                // exceptions, including foreign cancellations, are logged and the loop continues.
                break;
            }
            catch (Exception exception)
            {
                _logger.Post(exception);
            }
            finally
            {
                // Processed is reported even when the batch failed or the loop is about to stop.
                EventBrokerDiagnostics.Listener?.OnMessagesProcessed(this, eventPack.Count);
            }
        }
    }

    public async ValueTask DisposeAsync()
    {
        using (await _syncRoot.LockAsync().ConfigureAwait(false))
        {
            _disposing = true;
            // Cancelling before the loop is awaited wakes it from WaitToReadAsync or Task.Delay.
            // Messages still queued at that point are not raised.
            _cancellationTokenSource.Cancel();
            _channel.Writer.Complete();

            if (_task is not null)
            {
                // The lock is held until the loop has ended, so a concurrent Add that fails blocks
                // here until disposal is complete.
                await _task.ConfigureAwait(false);
                _task.Dispose();
            }

            _cancellationTokenSource.Dispose();
        }
    }
}
