/*
 * Wraps an object that implements both IAsyncDisposable and the cache updater interface so that
 * disposal waits for calls in progress. Each update method opens a dispose-blocker scope before
 * forwarding the call and closes it when the call ends. DisposeAsync marks the manager as
 * disposed, waits for all open scopes to finish, and then disposes the wrapped object.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Scaffolding;
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate;

using __TargetType = IConcurrentDrawingDataByDwgViewTemplateCacheUpdater;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class GuardFromConcurrentDisposeForConcurrentDrawingDataByDwgViewTemplateCacheUpdater : IAsyncDisposable, __TargetType
{
    private readonly IAsyncDisposable __DisposeAsync__;
    private readonly __TargetType __Interface__;
    /// <summary>
    /// A fresh manager is created for each proxy, and it is the state that DisposeAsync and the
    /// update methods share.
    /// </summary>
    private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;

    /// <exception cref="ArgumentNullException">The value <paramref name="__value"/> is <see langword="null"/>.</exception>
    internal GuardFromConcurrentDisposeForConcurrentDrawingDataByDwgViewTemplateCacheUpdater(object @__value)
    {
        ThrowIf.Argument.IsNull(@__value);

        _disposeBlockerScopeManager = new DisposeBlockerScopeManager();

        __DisposeAsync__ = (IAsyncDisposable)@__value;
        __Interface__ = (__TargetType)@__value;
    }

    public async ValueTask DisposeAsync()
    {
        // Only the call that manages to mark the manager as disposed goes on; a repeated or
        // concurrent DisposeAsync returns at once, without waiting for the wrapped object's
        // disposal to finish.
        bool isDisposedSuccessfullyMarked = _disposeBlockerScopeManager.TryMarkDisposed();
        if (!isDisposedSuccessfullyMarked)
        {
            return;
        }

        // The order is mark, then wait, then dispose, so the wrapped object is not disposed while
        // a scope opened before the mark is still open.
        await _disposeBlockerScopeManager.WaitForAllScopesToCompleteAsync().ConfigureAwait(false);
        await __DisposeAsync__.DisposeAsync().ConfigureAwait(false);
    }

    public void UpdateForWholeViewWithForceCacheEntryCreation(ViewId viewWithDwgTemplateId, in DataForViewWithDwgTemplateUpdateProvider dataForUpdateProvider)
    {
        using DisposeBlockerScope disposeBlockerScope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();

        // The scope opened above lasts for the whole forwarded call; the using declaration closes
        // it whether the call returns or throws.
        __Interface__.UpdateForWholeViewWithForceCacheEntryCreation(viewWithDwgTemplateId, dataForUpdateProvider);
    }

    public void UpdateForWholeView(ViewId viewWithDwgTemplateId, in DataForViewWithDwgTemplateUpdateProvider dataForUpdateProvider)
    {
        using DisposeBlockerScope disposeBlockerScope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();

        __Interface__.UpdateForWholeView(viewWithDwgTemplateId, dataForUpdateProvider);
    }

    public void UpdateForChangedInstances(ViewId viewWithDwgTemplateId, in DataForViewWithDwgTemplateUpdateProvider dataForUpdateProvider, Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<ProductInstanceId> changedInstancesIds)
    {
        using DisposeBlockerScope disposeBlockerScope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();

        __Interface__.UpdateForChangedInstances(viewWithDwgTemplateId, dataForUpdateProvider, changedInstancesIds);
    }
}
