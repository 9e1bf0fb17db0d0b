/*
 * Manages deferred overlapped publishers that share one SharedDeferredMessages store.
 * PrepareSubscriber picks the executor strategy provider whose mark interface equals
 * TRaiseExecutorStrategy, creates a publisher with that strategy, registers it under the write
 * lock and returns it as the subscriber handle. RemoveSubscriberAsync unregisters the handle and
 * disposes its publisher. Raise forwards to the shared store.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.Utils;

namespace Eldeza.EventBroker.Strategies.Implementation;

internal sealed class ConcurrentDeferredPublisherList : IDisposable
{
  private readonly NonPumpingReaderWriterLockWrapper _rwLock = new(LockRecursionPolicy.SupportsRecursion);

  private readonly IConcurrentExceptionLogger _logger;
  private readonly IReadOnlyList<IConcurrentRaiseExecutorStrategyProvider> _raiseExecutorStrategyProviders;

  private readonly SharedDeferredMessages _sharedDeferredMessages;

  public ConcurrentDeferredPublisherList(IConcurrentExceptionLogger logger,
    IReadOnlyList<IConcurrentRaiseExecutorStrategyProvider> raiseExecutorStrategyProviders,
    SharedDeferredMessages sharedDeferredMessages)
  {
    Guard.ThrowIf.Argument.IsNull(logger);
    Guard.ThrowIf.Argument.IsNull(raiseExecutorStrategyProviders);
    Guard.ThrowIf.Argument.IsNull(sharedDeferredMessages);

    _logger = logger;
    _raiseExecutorStrategyProviders = raiseExecutorStrategyProviders;

    _sharedDeferredMessages = sharedDeferredMessages;
  }

  internal ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>
    PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>()
    where TEventArgs : EventArgs
    where TPublishStrategy : class, IPublishStrategy
    where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
  {
    // First throws InvalidOperationException when no provider matches the requested strategy type.
    var provider = _raiseExecutorStrategyProviders.First(item =>
      item.MarkInterface == typeof(TRaiseExecutorStrategy));

    var publisher = CreatePublisher<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(provider.Strategy);

    using (_rwLock.UsingWriteLock())
    {
      _sharedDeferredMessages.AddPublisher(publisher);

      // The cast works because ConcurrentDeferredOverlappedInternalPublisher also serves as the
      // subscriber handle. If it did not, this would throw InvalidCastException.
      return (ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>) publisher;
    }
  }

  private IConcurrentDeferredOverlappedInternalPublisher CreatePublisher<TTopic, TArgs, TPublishStrategy,
    TRaiseExecutorStrategy>(IConcurrentRaiseExecutorStrategy strategy)
    where TArgs : EventArgs
    where TPublishStrategy : class, IPublishStrategy
    where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy =>
    new ConcurrentDeferredOverlappedInternalPublisher<TTopic, TArgs, TPublishStrategy, TRaiseExecutorStrategy>(
      _logger, strategy);

  public void Raise()
  {
    _sharedDeferredMessages.Raise();
  }

  internal Task RemoveSubscriberAsync<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
    ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriberHandle)
    where TEventArgs : EventArgs
    where TPublishStrategy : class, IPublishStrategy
    where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
  {
    Guard.ThrowIf.Argument.IsNull(subscriberHandle);

    var internalPublisher = (IConcurrentDeferredOverlappedInternalPublisher) subscriberHandle;

    using (_rwLock.UsingWriteLock())
    {
      // A handle that was never registered, or that was already removed, throws here instead of
      // being disposed twice.
      if (!_sharedDeferredMessages.RemovePublisher(internalPublisher))
        throw new InvalidOperationException($"{subscriberHandle} is not registered!");
    }

    // Disposal starts after the write lock is released, so the returned task does not hold the
    // lock.
    return internalPublisher.DisposeAsync().AsTask();
  }

  public void Dispose()
  {
    // Only the lock is disposed here. Publishers that are still registered are not touched.
    _rwLock.Dispose();
  }
}
