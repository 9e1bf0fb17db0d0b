/*
 * Wraps one object that is both an async-disposable and a parametric graphic records cache so that
 * disposal does not overlap cache calls. Each TryGetValue or Add opens a scope from the shared
 * DisposeBlockerScopeManager and holds it for the length of the call. DisposeAsync asks that same
 * manager to mark the instance disposed, waits for open scopes to finish, and only then disposes
 * the wrapped object.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Interceptors;
using Prisarix.Scaffolding;

namespace Eldeza.ParametricModeling;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class GuardFromConcurrentDisposeForConcurrentParametricGraphicRecordsCache
    : IAsyncDisposable, IConcurrentParametricGraphicRecordsCache
{
    private readonly IAsyncDisposable _disposable;
    private readonly IConcurrentParametricGraphicRecordsCache _decorated;
    private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;

    internal GuardFromConcurrentDisposeForConcurrentParametricGraphicRecordsCache(object __value)
    {
        Guard.ThrowIf.Argument.IsNull(__value);

        _disposeBlockerScopeManager = new DisposeBlockerScopeManager();
        // Both fields hold the same instance, so the constructor throws InvalidCastException
        // unless it implements both interfaces.
        _disposable = (IAsyncDisposable)__value;
        _decorated = (IConcurrentParametricGraphicRecordsCache)__value;
    }

    public async ValueTask DisposeAsync()
    {
        // When marking fails, the call returns at once without waiting or disposing the wrapped
        // object a second time.
        if (!_disposeBlockerScopeManager.TryMarkDisposed())
        {
            return;
        }

        // Waiting first lets in-flight calls finish against a still-live object before it is
        // disposed.
        await _disposeBlockerScopeManager.WaitForAllScopesToCompleteAsync().ConfigureAwait(false);
        await _disposable.DisposeAsync().ConfigureAwait(false);
    }

    public bool TryGetValue(
        ParametricGraphicKey key, [MaybeNullWhen(false)] out ParametricGraphicValue value)
    {
        // The using declaration keeps the scope open until the method returns, which includes
        // filling the out value.
        using var _ = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        return _decorated.TryGetValue(key, out value);
    }

    public void Add(ParametricGraphicKey key, ParametricGraphicValue value)
    {
        using var _ = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        _decorated.Add(key, value);
    }
}
