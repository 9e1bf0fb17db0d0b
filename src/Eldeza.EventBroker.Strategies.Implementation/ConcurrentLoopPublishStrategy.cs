/*
 * Registers the loop publish strategy under ILoopPublishStrategy with a 100 ms pause. Messages
 * that arrive within that pause after the first queued message are delivered to a subscriber as
 * one batch.
 */
using Eldeza.EventBroker;
using Eldeza.EventBroker.Diagnostics;
using Eldeza.Infrastructure.Model.Exceptions;
using Prisarix.Common.Guard;

namespace Eldeza.EventBroker.Strategies.Implementation;

[PublishStrategy(typeof(ILoopPublishStrategy))]
internal sealed class ConcurrentLoopPublishStrategy : ConcurrentLoopPublishStrategyBase
{
    public ConcurrentLoopPublishStrategy(
        IConcurrentExceptionLogger logger,
        IReadOnlyList<IConcurrentRaiseExecutorStrategyProvider> raiseExecutorStrategyProviders)
        : base(logger, raiseExecutorStrategyProviders, TimeSpan.FromMilliseconds(100))
    {
        ThrowIf.Argument.IsNull(logger);
        ThrowIf.Argument.IsNull(raiseExecutorStrategyProviders);
    }
}
