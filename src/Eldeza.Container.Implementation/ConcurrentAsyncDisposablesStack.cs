/*
 * Holds sync and async disposables in one lock-guarded stack by wrapping both in
 * AsyncDisposableItem, can remove the last matching entry, and disposes everything asynchronously.
 * DisposeItems swaps in an empty stack under the lock and awaits each disposal outside it, since a
 * lock block cannot contain an await.
 */
using Prisarix.Collections.WriteProtected.Constant.Collection;

namespace Eldeza.Container.Implementation;

internal sealed class ConcurrentAsyncDisposablesStack
{
    public void Push(IDisposable disposable)
    {
        Guard.ThrowIf.Argument.IsNull(disposable);

        lock (_lock)
            _stack.Push(new AsyncDisposableItem(disposable));
    }

    public void Push(IAsyncDisposable disposable)
    {
        Guard.ThrowIf.Argument.IsNull(disposable);

        lock (_lock)
            _stack.Push(new AsyncDisposableItem(disposable));
    }

    public void Remove(IDisposable disposable)
    {
        Guard.ThrowIf.Argument.IsNull(disposable);

        lock (_lock)
            RemoveLastOrThrow(new AsyncDisposableItem(disposable));
    }

    public void Remove(IAsyncDisposable disposable)
    {
        Guard.ThrowIf.Argument.IsNull(disposable);

        lock (_lock)
            RemoveLastOrThrow(new AsyncDisposableItem(disposable));
    }

    public async ValueTask DisposeItems()
    {
        StackWithRemoval<AsyncDisposableItem> itemsToDispose;
        lock (_lock)
        {
            // Items pushed after this swap land in the new stack and are not disposed by this
            // call.
            itemsToDispose = _stack;
            _stack = new StackWithRemoval<AsyncDisposableItem>();
        }

        foreach (var disposable in itemsToDispose)
        {
            await disposable.DisposeAsync().ConfigureAwait(false);
        }
    }

    private void RemoveLastOrThrow(AsyncDisposableItem item)
    {
        // Throws when RemoveLast reports false, for example when the item was never pushed or was
        // already removed.
        Guard.ThrowIf.Postcondition.Failed(_stack.RemoveLast(item), "Failed to remove item from stack.");
    }

    private StackWithRemoval<AsyncDisposableItem> _stack = new StackWithRemoval<AsyncDisposableItem>();
    private readonly object _lock = new object();
}
