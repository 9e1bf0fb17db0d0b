/*
 * Wraps an IDisposable so that disposal goes through its own DisposeBlockerScopeManager first.
 * Dispose asks the manager to mark the object disposed and returns at once if that fails.
 * Otherwise it waits on the manager before disposing the wrapped object.
 */
namespace Eldeza.CadContextMenu;

using System;
using System.Diagnostics;
using Interceptors;
using Prisarix.Common.Logging;
using Prisarix.Scaffolding;

/// <inheritdoc />
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class GuardFromConcurrentDisposeForConcurrentMenuBuilderSetter : IDisposable
{
    private readonly IDisposable __item0;
    private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;

    internal GuardFromConcurrentDisposeForConcurrentMenuBuilderSetter(IDisposable __value)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        // Each wrapper creates its own manager, so marking and waiting apply only to this
        // instance.
        this._disposeBlockerScopeManager = new DisposeBlockerScopeManager();

        __item0 = __value;
    }

    /// <inheritdoc cref="IDisposable.Dispose" />
    public void Dispose()
    {
        // When TryMarkDisposed returns false, this call leaves the wrapped object untouched.
        if (!_disposeBlockerScopeManager.TryMarkDisposed())
            return;
        // The wrapped Dispose runs only after this wait returns, never before it.
        _disposeBlockerScopeManager.WaitForAllScopesToComplete();

        __item0.Dispose();
    }
}
