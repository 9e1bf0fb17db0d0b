/*
 * Lock-guarded stack of disposables that can remove the last matching entry, and that disposes all
 * entries synchronously while holding the lock and then empties itself.
 */
using Prisarix.Collections.WriteProtected.Constant.Collection;

namespace Eldeza.Container.Implementation;

internal sealed class ConcurrentDisposablesStack
{
    public void Push(IDisposable disposable)
    {
        Guard.ThrowIf.Argument.IsNull(disposable);

        lock (_lock)
            _stack.Push(new DisposableItem(disposable));
    }

    public void Remove(IDisposable disposable)
    {
        Guard.ThrowIf.Argument.IsNull(disposable);

        lock (_lock)
            Guard.ThrowIf.Postcondition.Failed(_stack.RemoveLast(new DisposableItem(disposable)),
                "Failed to remove from stack");
    }

    public void DisposeItems()
    {
        lock (_lock)
        {
            // If a Dispose throws, Clear is not reached and every entry stays in the stack,
            // including those already disposed.
            foreach (var disposable in _stack)
                disposable.Dispose();
            
            _stack.Clear();
        }
    }

    private readonly StackWithRemoval<DisposableItem> _stack = new StackWithRemoval<DisposableItem>();
    private readonly object _lock = new object();
}
