/*
 * Adapts a synchronous Action over an event pack to the subscriber interface. OnRaise checks the
 * pack, runs the action on the calling thread and returns a completed task. An exception from the
 * action therefore propagates synchronously out of OnRaise rather than through the returned task.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.EventBroker.Subscriptions
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentActionSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> :
        IConcurrentEventSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        private readonly Action<EventPack<TEventArgs>> _action;

        public ConcurrentActionSubscriber(Action<EventPack<TEventArgs>> action)
        {
            Guard.ThrowIf.Argument.IsNull(action);
            _action = action;
        }

        public Task OnRaise(EventPack<TEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack);

            _action.Invoke(pack);
            return Task.CompletedTask;
        }
    }
}
