/*
 * Runs a subscriber's handler for one event pack and reports the run to the diagnostics listener
 * when one is set. PushMessagesAsync wraps that run in the given executor strategy and logs
 * failures instead of throwing them. It always releases the caller's push counter and reports the
 * pack as processed.
 */
using System.Threading;
using System.Threading.Tasks;
using Eldeza.EventBroker.Diagnostics;
using Eldeza.Infrastructure.Model.Exceptions;
using Prisarix.Common.Guard;

namespace Eldeza.EventBroker.Strategies.Implementation;

internal static class ConcurrentEventSubscriberRaiseExtensions
{
    public static Task OnRaiseWithDiagnostics<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
        this IConcurrentEventSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriber,
        EventPack<TEventArgs> eventPack)
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        ThrowIf.Argument.IsNull(subscriber);
        ThrowIf.Argument.IsNull(eventPack);

        // The listener is read once, so the started and returned notifications both go to the same
        // listener even if the static value changes during the call.
        var listener = EventBrokerDiagnostics.Listener;

        if (listener is null)
        {
            // With no listener, the handler is called directly and no diagnostics are reported.
            return subscriber.OnRaise(eventPack);
        }

        listener.OnRaiseStarted(subscriber, typeof(TEventTopic));

        Task result;

        try
        {
            result = subscriber.OnRaise(eventPack);
        }
        finally
        {
            // This runs even if OnRaise throws synchronously. It marks the point where the task
            // was returned, not where the task completes.
            listener.OnRaiseReturned(subscriber, typeof(TEventTopic));
        }

        return result;
    }

    public static async Task PushMessagesAsync<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
        this IConcurrentEventSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriber,
        EventPack<TEventArgs> eventPack,
        IConcurrentRaiseExecutorStrategy executorStrategy,
        IConcurrentExceptionLogger logger,
        InterlockedCounter pushingMessagesCounter,
        ISubscriberHandle subscriberHandle)
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        ThrowIf.Argument.IsNull(subscriber);
        ThrowIf.Argument.IsNull(eventPack);
        ThrowIf.Argument.IsNull(executorStrategy);
        ThrowIf.Argument.IsNull(logger);
        ThrowIf.Argument.IsNull(pushingMessagesCounter);
        ThrowIf.Argument.IsNull(subscriberHandle);

        try
        {
            // No cancellation token is passed, so any OperationCanceledException comes from the
            // strategy or the handler itself; it is swallowed, and all other exceptions are posted
            // to the logger.
            await executorStrategy.InvokeAsync(() => subscriber.OnRaiseWithDiagnostics(eventPack),
                    CancellationToken.None)
                .ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception exception)
        {
            logger.Post(exception);
        }
        finally
        {
            // The decrement sits in finally so that failed or cancelled pushes still release the
            // counter that a publisher's DisposeAsync waits on.
            pushingMessagesCounter.Decrement();
            EventBrokerDiagnostics.Listener?.OnMessagesProcessed(subscriberHandle, eventPack.Count);
        }
    }
}
