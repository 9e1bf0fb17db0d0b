/*
 * Specializes the generic publisher list so that every subscriber it prepares is a
 * ConcurrentOverlappedInternalPublisher built with the shared exception logger and the
 * raise-executor strategy chosen by the base class.
 */
using Eldeza.Infrastructure.Model.Exceptions;
using System.Collections.Generic;

namespace Eldeza.EventBroker.Strategies.Implementation;

internal sealed class ConcurrentStraightPublisherList :
  ConcurrentPublisherList<IConcurrentOverlappedInternalPublisher>
{
  public ConcurrentStraightPublisherList(
    IConcurrentExceptionLogger logger,
    IReadOnlyList<IConcurrentRaiseExecutorStrategyProvider> raiseExecutorStrategyProviders)
    : base(logger, raiseExecutorStrategyProviders)
  {
    // The base constructor has already run its own null checks on these arguments before this body
    // executes.
    Guard
      .ThrowIf
      .Argument
      .IsNull(logger);

    Guard
      .ThrowIf
      .Argument
      .IsNull(raiseExecutorStrategyProviders);
  }

  protected override IConcurrentOverlappedInternalPublisher
    CreatePublisher<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
      IConcurrentRaiseExecutorStrategy strategy)
  {
    Guard
      .ThrowIf
      .Argument
      .IsNull(strategy);

    return new ConcurrentOverlappedInternalPublisher
      <TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(Logger, strategy, true);
  }
}
