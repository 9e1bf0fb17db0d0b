/*
 * Keeps disposal from running while calls are in flight. Each TryGetValue or Set holds a blocker
 * scope for its duration. DisposeAsync marks the object disposed, waits for all open scopes to
 * end, and only then disposes the inner object. Only the call that succeeds in marking does this
 * work.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Interceptors;
using Prisarix.Scaffolding;

namespace Eldeza.FasterKV;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class GuardFromConcurrentDisposeForConcurrentFasterKVCache<TFasterKey, TFasterValue>
    : IAsyncDisposable, IConcurrentFasterKVCache<TFasterKey, TFasterValue>
    where TFasterKey : class, IFasterKey
    where TFasterValue : class, IFasterValue
{
    private readonly IAsyncDisposable _disposable;
    private readonly IConcurrentFasterKVCache<TFasterKey, TFasterValue> _inner;
    private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;

    internal GuardFromConcurrentDisposeForConcurrentFasterKVCache(object decorated)
    {
        Guard.ThrowIf.Argument.IsNull(decorated);

        // Each wrapper owns its own scope manager, so blocking covers only calls made through this
        // instance.
        _disposeBlockerScopeManager = new DisposeBlockerScopeManager();
        _disposable = (IAsyncDisposable)decorated;
        _inner = (IConcurrentFasterKVCache<TFasterKey, TFasterValue>)decorated;
    }

    public async ValueTask DisposeAsync()
    {
        // When TryMarkDisposed returns false, the object was already marked, and a repeat call
        // returns at once without waiting or disposing again.
        if (!_disposeBlockerScopeManager.TryMarkDisposed())
            return;

        // Waiting first keeps the inner cache from being disposed under a running TryGetValue or
        // Set.
        await _disposeBlockerScopeManager.WaitForAllScopesToCompleteAsync().ConfigureAwait(false);
        await _disposable.DisposeAsync().ConfigureAwait(false);
    }

    public bool TryGetValue(TFasterKey key, [MaybeNullWhen(false)] out TFasterValue value)
    {
        // The using declaration ends the scope when the method returns, including when the inner
        // call throws.
        using var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        return _inner.TryGetValue(key, out value);
    }

    public void Set(TFasterKey key, TFasterValue value)
    {
        using var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        _inner.Set(key, value);
    }
}
