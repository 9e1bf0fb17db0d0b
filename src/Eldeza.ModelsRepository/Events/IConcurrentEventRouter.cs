/*
 * Starts event routing by choosing a publish strategy and a raise executor strategy as type
 * arguments, both of which must be classes.
 */
using Eldeza.EventBroker;

namespace Eldeza.ModelsRepository.Events
{
    public interface IConcurrentEventRouter
    {
        /// <summary>
        /// Returns the strategy step, which then selects products, instances, views or families.
        /// </summary>
        IEventRouterStrategy
            With<TPublishStrategy,
                TRaiseExecutorStrategy>()
            where TPublishStrategy : class, IPublishStrategy
            where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy;
    }
}
