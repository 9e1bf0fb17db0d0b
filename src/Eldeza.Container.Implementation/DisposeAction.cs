/*
 * Turns an Action into a Disposable so it can be pushed onto a dispose stack; the action runs when
 * FreeManagedResources is called.
 */
using System;
using Prisarix.Scaffolding;

namespace Eldeza.Container.Implementation;

internal sealed class DisposeAction : Disposable
{
    public DisposeAction(Action action)
    {
        Guard.ThrowIf.Argument.IsNull(action);

        _action = action;
    }

    protected override void FreeManagedResources()
    {
        _action();
    }

    private readonly Action _action;
}
