/*
 * Implements the straight publish strategy by checking arguments and forwarding every call to one
 * ConcurrentStraightPublisherList that it creates and owns. Batch and single-message Publish go to
 * TryAddMessages and TryAddMessage; preparing and removing subscribers go to the list's matching
 * methods. All locking, snapshotting and fan-out happen in that list.
 */
using Eldeza.Infrastructure.Model.Exceptions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Eldeza.EventBroker.Strategies.Implementation;

/// <summary>
/// PublishStrategyRegistrator reads this marker type to register the class as a singleton and to
/// wrap it in a ConcurrentPublishStrategyProvider keyed by that interface.
/// </summary>
[PublishStrategy(typeof(IStraightPublishStrategy))]
internal sealed class ConcurrentStraightPublishStrategy : IConcurrentPublishStrategy
{
  private readonly ConcurrentStraightPublisherList _publisherList;

  public ConcurrentStraightPublishStrategy(
    IConcurrentExceptionLogger logger,
    IReadOnlyList<IConcurrentRaiseExecutorStrategyProvider> raiseExecutorStrategyProviders)
  {
    Guard
      .ThrowIf
      .Argument
      .IsNull(logger);

    Guard
      .ThrowIf
      .Argument
      .IsNull(raiseExecutorStrategyProviders);

    _publisherList = new ConcurrentStraightPublisherList(logger, raiseExecutorStrategyProviders);
  }

  /// <summary>
  /// Delivers the batch to subscribers whose topic type is assignable from targetType; an empty
  /// list adds nothing to any publisher.
  /// </summary>
  public void Publish(Type targetType, IReadOnlyList<EventArgs> argsList)
  {
    Guard
      .ThrowIf
      .Argument
      .IsNull(argsList);

    Guard
      .ThrowIf
      .Argument
      .IsNull(targetType);

    _publisherList.TryAddMessages(targetType, argsList);
  }

  public void Publish(Type targetType, EventArgs args)
  {
    Guard
      .ThrowIf
      .Argument
      .IsNull(targetType);

    Guard
      .ThrowIf
      .Argument
      .IsNull(args);

    _publisherList.TryAddMessage(targetType, args);
  }

  public ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>()
    where TEventArgs : EventArgs
    where TPublishStrategy : class, IPublishStrategy
    where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
  {
    return _publisherList.PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>();
  }

  /// <summary>
  /// Throws InvalidOperationException from the list when the handle was never prepared there or was
  /// already removed; the returned task completes when the publisher's DisposeAsync does.
  /// </summary>
  public Task RemoveSubscriberAsync<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriberHandle)
      where TPublishStrategy : class, IPublishStrategy
      where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
      where TEventArgs : EventArgs
  {
    Guard
      .ThrowIf
      .Argument
      .IsNull(subscriberHandle);

    return _publisherList.RemoveSubscriberAsync(subscriberHandle);
  }
}
