/*
 * Adapts a delegate that returns a ValueTask into an async-disposable object, so disposing it runs
 * the delegate through the base class's managed-resource cleanup hook.
 */
using System;
using System.Threading.Tasks;

namespace Eldeza.Container.Implementation
{
    internal sealed class AsyncDisposeAction : Prisarix.Scaffolding.BaseDisposableAsync
    {
        private readonly Func<ValueTask> _action;

        public AsyncDisposeAction(Func<ValueTask> action)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));
            _action = action;
        }

        protected override ValueTask FreeManagedResourcesAsync()
        {
            return _action();
        }
    }
}
