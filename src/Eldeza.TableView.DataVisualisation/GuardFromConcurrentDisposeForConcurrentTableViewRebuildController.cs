/*
 * Wraps an object that is both IAsyncDisposable and IConcurrentTableViewRebuildController, and
 * coordinates disposal with enqueue calls through a DisposeBlockerScopeManager. Each enqueue runs
 * inside a scope. Disposal marks the manager as disposed, waits for open scopes, and only then
 * disposes the wrapped object.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Scaffolding;

namespace Eldeza.TableView.DataVisualisation;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class GuardFromConcurrentDisposeForConcurrentTableViewRebuildController : IAsyncDisposable, IConcurrentTableViewRebuildController
{
    #region Fields

    private readonly IAsyncDisposable __item0;
    private readonly IConcurrentTableViewRebuildController __item1;
    private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;

    #endregion

    #region Constructors

    internal GuardFromConcurrentDisposeForConcurrentTableViewRebuildController(object __value)
    {
        Guard.ThrowIf.Argument.IsNull(__value);

        _disposeBlockerScopeManager = new DisposeBlockerScopeManager();
        __item0 = (IAsyncDisposable)__value;
        __item1 = (IConcurrentTableViewRebuildController)__value;
    }

    #endregion

    #region Public

    public async ValueTask DisposeAsync()
    {
        // When marking fails, the call returns without touching the wrapped object.
        if (!_disposeBlockerScopeManager.TryMarkDisposed())
        {
            return;
        }

        await _disposeBlockerScopeManager.WaitForAllScopesToCompleteAsync().ConfigureAwait(false);

        await __item0.DisposeAsync().ConfigureAwait(false);
    }

    public TableViewRebuildTag EnqueueTableViewForRebuild(ViewId viewId)
    {
        // The using declaration releases the scope when this method exits, even if the inner call
        // throws, so a failed enqueue does not leave disposal waiting.
        using var __scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();

        return __item1.EnqueueTableViewForRebuild(viewId);
    }

    #endregion
}
