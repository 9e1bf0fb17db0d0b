/*
 * Creates the batched publishers for a ConcurrentPublisherList. Each one gets the shared logger,
 * the executor strategy it was asked for and a SilentTimer of its own, built from the configured
 * pause duration.
 */
using System.Collections.Generic;
using Eldeza.Infrastructure.Model.Exceptions;

namespace Eldeza.EventBroker.Strategies.Implementation;

internal sealed class ConcurrentBatchedByPauseInEventStormingPublisherList
  : ConcurrentPublisherList<IConcurrentBatchedByPauseInEventStormingInternalPublisher>
{
  private readonly TimeSpan _pauseDuration;

  public ConcurrentBatchedByPauseInEventStormingPublisherList(
    IConcurrentExceptionLogger logger,
    IReadOnlyList<IConcurrentRaiseExecutorStrategyProvider> raiseExecutorStrategyProviders,
    TimeSpan pauseDuration)
    : base(logger, raiseExecutorStrategyProviders)
  {
    Guard.ThrowIf.Argument.IsNull(logger);
    Guard.ThrowIf.Argument.IsNull(raiseExecutorStrategyProviders);

    // Each publisher gets a new timer with this same duration, so each one measures its own pause
    // separately.
    _pauseDuration = pauseDuration;
  }

  protected override IConcurrentBatchedByPauseInEventStormingInternalPublisher CreatePublisher
    <TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
      IConcurrentRaiseExecutorStrategy strategy)
  {
    Guard.ThrowIf.Argument.IsNull(strategy);

    return new ConcurrentBatchedByPauseInEventStormingInternalPublisher
      <TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(Logger, strategy,
        new SilentTimer(_pauseDuration));
  }
}
