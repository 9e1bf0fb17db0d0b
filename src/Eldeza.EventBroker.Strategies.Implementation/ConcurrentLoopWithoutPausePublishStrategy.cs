/*
 * Registers the loop strategy under ILoopWithoutPausePublishStrategy with a zero pause. Each batch
 * holds only the messages already queued when the loop wakes for the first one.
 */
using Eldeza.EventBroker;
using Eldeza.EventBroker.Diagnostics;
using Eldeza.Infrastructure.Model.Exceptions;
using Prisarix.Common.Guard;

namespace Eldeza.EventBroker.Strategies.Implementation;

[PublishStrategy(typeof(ILoopWithoutPausePublishStrategy))]
internal sealed class ConcurrentLoopWithoutPausePublishStrategy : ConcurrentLoopPublishStrategyBase
{
    public ConcurrentLoopWithoutPausePublishStrategy(
        IConcurrentExceptionLogger logger,
        IReadOnlyList<IConcurrentRaiseExecutorStrategyProvider> raiseExecutorStrategyProviders)
        : base(logger, raiseExecutorStrategyProviders, TimeSpan.Zero)
    {
        ThrowIf.Argument.IsNull(logger);
        ThrowIf.Argument.IsNull(raiseExecutorStrategyProviders);
    }
}
