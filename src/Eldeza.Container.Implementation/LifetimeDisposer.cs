/*
 * Collects before-dispose actions in a queue and disposables plus dispose actions in one stack. On
 * disposal it first runs every before-dispose action in the order added, then disposes the stack.
 * Dispose actions are wrapped in DisposeAction so they sit among the disposables in the order they
 * were added.
 */
using System.Collections.Concurrent;
using Autofac;
using Autofac.Core.Lifetime;
using Prisarix.Scaffolding;

namespace Eldeza.Container.Implementation;

internal sealed class LifetimeDisposer
    : ConcurrentDisposable
{
    public void AddBeforeDisposeAction(Action action)
    {
        Guard.ThrowIf.Argument.IsNull(action);

        using var _ = BeginDisposeBlockerScopeOrThrow();

        BeforeDisposeActions.Enqueue(action);
    }

    public void AddForDispose(IDisposable candidate)
    {
        Guard.ThrowIf.Argument.IsNull(candidate);

        using (BeginDisposeBlockerScopeOrThrow())
            _disposeStack.Push(candidate);
    }

    public void RemoveFromDispose(IDisposable candidate)
    {
        Guard.ThrowIf.Argument.IsNull(candidate);

        // Throws through the stack if the candidate is not in it.
        using (BeginDisposeBlockerScopeOrThrow())
            _disposeStack.Remove(candidate);
    }

    public void AddDisposeAction(Action action)
    {
        Guard.ThrowIf.Argument.IsNull(action);

        using var _ = BeginDisposeBlockerScopeOrThrow();
        
        var disposeAction = new DisposeAction(action);

        _disposeStack.Push(disposeAction);
    }

    protected override void FreeManagedResources()
    {
        ExecuteBeforeDisposeActions();

        DisposeItems();
    }

    private void ExecuteBeforeDisposeActions()
    {
        // Lazy used to speedup when not used % no need
        if (!_beforeDisposeActions.IsValueCreated)
            return;

        foreach (var action in BeforeDisposeActions)
            action();
    }

    private void DisposeItems()
    {
        _disposeStack.DisposeItems();
    }

    private System.Collections.Concurrent.ConcurrentQueue<Action> BeforeDisposeActions => _beforeDisposeActions.Value;

    private readonly ConcurrentDisposablesStack _disposeStack = new ConcurrentDisposablesStack();
    private readonly Lazy<ConcurrentQueue<Action>> _beforeDisposeActions = new Lazy<ConcurrentQueue<Action>>();
}
