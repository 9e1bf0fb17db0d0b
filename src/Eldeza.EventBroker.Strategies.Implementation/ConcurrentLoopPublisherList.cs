/*
 * Specializes the shared concurrent publisher list so that each subscriber is served by a
 * ConcurrentLoopInternalPublisher. Each of those publishers uses this list's logger and pause
 * duration, together with the raise executor strategy the base class passes in.
 */
using Eldeza.EventBroker;
using Eldeza.EventBroker.Diagnostics;
using Eldeza.Infrastructure.Model.Exceptions;
using Prisarix.Common.Guard;

namespace Eldeza.EventBroker.Strategies.Implementation;

internal sealed class ConcurrentLoopPublisherList
    : ConcurrentPublisherList<IConcurrentLoopInternalPublisher>
{
    readonly TimeSpan _pauseDuration;

    public ConcurrentLoopPublisherList(
        IConcurrentExceptionLogger logger,
        IReadOnlyList<IConcurrentRaiseExecutorStrategyProvider> raiseExecutorStrategyProviders,
        TimeSpan pauseDuration)
        : base(logger, raiseExecutorStrategyProviders)
    {
        ThrowIf.Argument.IsNull(logger);
        ThrowIf.Argument.IsNull(raiseExecutorStrategyProviders);

        _pauseDuration = pauseDuration;
    }

    protected override IConcurrentLoopInternalPublisher CreatePublisher<
        TEventTopic,
        TEventArgs,
        TPublishStrategy,
        TRaiseExecutorStrategy>(
            IConcurrentRaiseExecutorStrategy strategy)
    {
        ThrowIf.Argument.IsNull(strategy);

        // Every publisher created here gets the same pause duration, so all subscribers of one
        // strategy batch messages alike.
        return new ConcurrentLoopInternalPublisher<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
            Logger,
            strategy,
            _pauseDuration);
    }
}
