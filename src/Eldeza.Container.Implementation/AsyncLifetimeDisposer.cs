/*
 * Collects disposables, dispose actions and before-dispose actions for one lifetime and releases
 * them on async disposal. First all before-dispose actions run, in the order they were queued,
 * then the items on the concurrent disposables stack are disposed. Disposables and dispose actions
 * share that stack, so plain delegates are wrapped in DisposeAction or AsyncDisposeAction to be
 * disposed alongside the objects. Every public method opens the base class's dispose-blocker scope
 * before changing the collections.
 */
using Prisarix.Scaffolding;
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace Eldeza.Container.Implementation
{
    internal sealed class AsyncLifetimeDisposer : ConcurrentDisposableAsync
    {
        private readonly ConcurrentAsyncDisposablesStack _disposeStack = new ConcurrentAsyncDisposablesStack();
        /// <summary>
        /// Lazy so the queue is only allocated when a before-dispose action is added. The default
        /// Lazy constructor is thread-safe, so concurrent first adds share one queue.
        /// </summary>
        private readonly Lazy<ConcurrentQueue<Func<ValueTask>>> _beforeDisposeActions = new Lazy<ConcurrentQueue<Func<ValueTask>>>();

        #region Public Methods
        public void AddForDispose(IDisposable candidate)
        {
            Guard.ThrowIf.Argument.IsNull(candidate, nameof(candidate));

            using (BeginDisposeBlockerScopeOrThrow())
            {
                _disposeStack.Push(candidate);
            }
        }

        public void AddForDispose(IAsyncDisposable candidate)
        {
            Guard.ThrowIf.Argument.IsNull(candidate, nameof(candidate));

            using (BeginDisposeBlockerScopeOrThrow())
            {
                _disposeStack.Push(candidate);
            }
        }

        public void RemoveFromDispose(IAsyncDisposable candidate)
        {
            Guard.ThrowIf.Argument.IsNull(candidate, nameof(candidate));

            using (BeginDisposeBlockerScopeOrThrow())
            {
                _disposeStack.Remove(candidate);
            }
        }

        public void RemoveFromDispose(IDisposable candidate)
        {
            Guard.ThrowIf.Argument.IsNull(candidate, nameof(candidate));

            using (BeginDisposeBlockerScopeOrThrow())
            {
                _disposeStack.Remove(candidate);
            }
        }

        public void AddBeforeDisposeAction(Action action)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));

            using (BeginDisposeBlockerScopeOrThrow())
            {
                // Sync actions are adapted to Func<ValueTask> so every queued entry is run and
                // awaited the same way.
                BeforeDisposeActions.Enqueue(() =>
                {
                    action();
                    return ValueTask.CompletedTask;
                });
            }
        }

        public void AddBeforeDisposeAction(Func<ValueTask> action)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));

            using (BeginDisposeBlockerScopeOrThrow())
            {
                BeforeDisposeActions.Enqueue(action);
            }
        }

        public void AddDisposeAction(Action action)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));

            using (BeginDisposeBlockerScopeOrThrow())
            {
                var eldezaDisposable = new DisposeAction(action);
                _disposeStack.Push(eldezaDisposable);
            }
        }

        public void AddDisposeAction(Func<ValueTask> action)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));

            using (BeginDisposeBlockerScopeOrThrow())
            {
                var eldezaDisposable = new AsyncDisposeAction(action);
                _disposeStack.Push(eldezaDisposable);
            }
        }
        #endregion

        #region Implementation
        private async ValueTask ExecuteBeforeDisposeActions()
        {
            // If no action was ever added, the queue was never created, and returning here avoids
            // creating it just to find it empty.
            if (!_beforeDisposeActions.IsValueCreated)
                return;

            // Actions run one at a time, each awaited before the next. If one throws, the later
            // ones and DisposeItems do not run, because the exception leaves
            // FreeManagedResourcesAsync.
            foreach (var disposeAction in BeforeDisposeActions)
                await disposeAction().ConfigureAwait(false);
        }

        private ValueTask DisposeItems()
        {
            return _disposeStack.DisposeItems();
        }

        protected override async ValueTask FreeManagedResourcesAsync()
        {
            // All before-dispose actions finish before any registered item or dispose action is
            // disposed.
            await ExecuteBeforeDisposeActions().ConfigureAwait(false);
            await DisposeItems().ConfigureAwait(false);
        }

        private ConcurrentQueue<Func<ValueTask>> BeforeDisposeActions => _beforeDisposeActions.Value;
        #endregion
    }
}
