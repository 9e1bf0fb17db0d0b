/*
 * Collects event messages for one subscriber and delivers them as a single batch once the stream
 * pauses. Each Add appends under _syncRoot, restarts the timer and wakes the shared dispatcher.
 * The dispatcher thread then calls ProcessEvents over and over. ProcessEvents hands over the whole
 * backlog only when a subscriber is set, the timer has run down and no earlier batch is still in
 * flight, and it delivers the batch through the executor strategy with a cancellation token.
 * DisposeAsync blocks new work, cancels that token, waits for any running batch and then
 * unregisters from the dispatcher.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.EventBroker.Diagnostics;
using Eldeza.Infrastructure.Model.Exceptions;

// ReSharper disable MethodHasAsyncOverloadWithCancellation

namespace Eldeza.EventBroker.Strategies.Implementation;

internal sealed class
  ConcurrentBatchedByPauseInEventStormingInternalPublisher<TEventTopic, TEventArgs, TPublishStrategy,
    TRaiseExecutorStrategy> : IConcurrentBatchedByPauseInEventStormingInternalPublisher,
  IConcurrentInternalPublisher<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>
  where TEventArgs : EventArgs
  where TPublishStrategy : class, IPublishStrategy
  where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
{
  private readonly IConcurrentRaiseExecutorStrategy _executorStrategy;
  private readonly IConcurrentExceptionLogger _logger;
  private readonly ISilentTimer _timer;

  private readonly object _syncRoot = new();

  // ReSharper disable once InconsistentlySynchronizedField
  private readonly List<EventMessage<TEventArgs>> _deferredMessages = new();

  private readonly CancellationTokenSource _cancellationTokenSource = new();

  /// <summary>
  /// Set while no batch is in flight. It starts set so the first ProcessEvents can run. It is reset
  /// under the lock before delivery and set again in finally.
  /// </summary>
  private readonly ManualResetEventSlim _processEventsIsFinishedEvent = new(true);

  private IConcurrentEventSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>? _subscriber;
  /// <summary>
  /// Once true, SetSubscriber, Add and ProcessEvents all return without doing anything.
  /// </summary>
  private bool _disposing;

  public ConcurrentBatchedByPauseInEventStormingInternalPublisher(IConcurrentExceptionLogger logger,
    IConcurrentRaiseExecutorStrategy executorStrategy, ISilentTimer timer)
  {
    Guard.ThrowIf.Argument.IsNull(timer, nameof(timer));
    Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
    Guard.ThrowIf.Argument.IsNull(executorStrategy, nameof(executorStrategy));
    _logger = logger;
    _executorStrategy = executorStrategy;
    _timer = timer;

    // The pause is measured from construction until the first Add restarts it.
    _timer.Reset();

    // Registering may start the dispatcher thread if this is the first publisher.
    ConcurrentBatchedByPauseInEventStormingPublisherDispatcher.Instance.RegisterPublisher(this);
  }

  public void SetSubscriber(
    IConcurrentEventSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriber)
  {
    Guard.ThrowIf.Argument.IsNull(subscriber);

    lock (_syncRoot)
    {
      if (_disposing)
        return;

      if (_subscriber != null)
        throw new InvalidOperationException("Subscriber already set");

      _subscriber = subscriber;
    }

    // Signalling lets messages queued before the subscriber existed be delivered without waiting
    // for another Add.
    ConcurrentBatchedByPauseInEventStormingPublisherDispatcher.Instance.Signal();
  }

  public void Add(IReadOnlyList<EventArgs> argsList)
  {
    Guard.ThrowIf.Argument.IsNull(argsList);

    // An empty list returns early, so it neither restarts the timer nor reports queued messages.
    if (argsList.Count == 0)
      return;

    // Static lambdas with the payload passed as a generic argument avoid allocating a closure on
    // every call.
    Add(static (messages, arguments) => { messages.AddMessages(arguments); }, argsList, argsList.Count);
  }

  public void Add(EventArgs args)
  {
    Guard.ThrowIf.Argument.IsNull(args);

    Add(static (messages, arguments) => { messages.AddMessage(arguments); }, args, 1);
  }

  private void Add<T>(Action<List<EventMessage<TEventArgs>>, T> accumulateMessages, T message, int messagesCount)
  {
    lock (_syncRoot)
    {
      if (_disposing)
        return;

      EventBrokerDiagnostics.Listener?.OnMessagesQueued(this, messagesCount);

      // Every Add restarts the pause. For example, with a 100 ms pause and a message every 50 ms,
      // nothing is delivered until 100 ms after the last message.
      _timer.Reset();

      // ReSharper disable once InconsistentlySynchronizedField
      accumulateMessages(_deferredMessages, message);
    }

    ConcurrentBatchedByPauseInEventStormingPublisherDispatcher.Instance.Signal();
  }

  public void ProcessEvents()
  {
    if (_subscriber == null)
      return;

    // Both checks run before the lock is taken. Disposal is checked again under the lock.
    if (_timer.RemainingTime > 0)
      return;

    EventPack<TEventArgs> eventPack;

    lock (_syncRoot)
    {
      if (_disposing)
        return;

      // Another event storm can start only after all messages have been processed
      if (!_processEventsIsFinishedEvent.IsSet)
        return;

      if (!TryMoveEventPackFromDeferredMessages(out eventPack))
      {
        // With nothing queued, the timer restarts, so the next delivery check waits a full pause
        // again.
        _timer.Reset();
        return;
      }


      // From this point, any other call to ProcessEvents returns at the IsSet check until the
      // finally block runs.
      _processEventsIsFinishedEvent.Reset();
    }

    try
    {
      // Wait blocks until the subscriber's task finishes. With a blocking Invoke such as the
      // thread-pool strategy, the dispatcher thread is held for the whole batch.
      _executorStrategy.Invoke(
        static ctx => ctx.subscriber.OnRaiseWithDiagnostics(ctx.eventPack).Wait(),
        (subscriber: _subscriber, eventPack),
        _cancellationTokenSource.Token);
    }
    catch (OperationCanceledException)
    {
      // ignored
    }
    catch (AggregateException aggregateException)
    {
      // A cancelled subscriber task, as happens after DisposeAsync cancels the token, is not
      // logged.
      if (aggregateException.InnerException is TaskCanceledException)
        return;

      _logger.Post(aggregateException);
    }
    catch (Exception exception)
    {
      _logger.Post(exception);
    }
    finally
    {
      // Doing this in finally means a failed batch still lets the next batch run and lets
      // DisposeAsync finish waiting.
      _processEventsIsFinishedEvent.Set();

      EventBrokerDiagnostics.Listener?.OnMessagesProcessed(this, eventPack.Count);
    }
  }

  private bool TryMoveEventPackFromDeferredMessages(
    [NotNullWhen(true)] out EventPack<TEventArgs>? result)
  {
    // ReSharper disable once InconsistentlySynchronizedField
    if (_deferredMessages.Count == 0)
    {
      result = null;
      return false;
    }

    // ReSharper disable once InconsistentlySynchronizedField
    result = EventPack.Create(_deferredMessages.ToArray());

    _deferredMessages.Clear();

    return true;
  }

  public async ValueTask DisposeAsync()
  {
    lock (_syncRoot)
    {
      if (_disposing)
        return;

      _disposing = true;
      _cancellationTokenSource.Cancel();
    }


    // The blocking Wait runs on the thread pool so that the caller's thread is not held while an
    // in-flight batch finishes.
    await Task.Run(_processEventsIsFinishedEvent.Wait).ConfigureAwait(false);

    _processEventsIsFinishedEvent.Dispose();

    // If this was the last publisher, unregistering stops and joins the dispatcher thread.
    ConcurrentBatchedByPauseInEventStormingPublisherDispatcher.Instance.UnregisterPublisher(this);

    _cancellationTokenSource.Dispose();
  }
}
