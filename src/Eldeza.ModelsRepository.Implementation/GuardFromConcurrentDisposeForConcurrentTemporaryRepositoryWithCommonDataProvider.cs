/*
 * Applies the same dispose guard to a temporary repository. Reading DataProvider holds a scope
 * from a per-instance DisposeBlockerScopeManager. Dispose marks the manager disposed, waits for
 * open scopes, and then disposes the wrapped object.
 */
using Eldeza.Interceptors;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Scaffolding;
using System;
using System.Diagnostics;
using Eldeza.ModelsRepository.DataProviderAccess;

namespace Eldeza.ModelsRepository.Implementation;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class GuardFromConcurrentDisposeForConcurrentTemporaryRepositoryWithCommonDataProvider :
    IDisposable, IConcurrentTemporaryRepositoryWithCommonDataProvider
{

    #region Implementation of interface "Eldeza.ModelsRepository.IConcurrentTemporaryRepositoryWithCommonDataProvider"

    public IRepositoryDataProvider DataProvider
    {
        get
        {
            // The scope covers only fetching the provider; the returned provider is used outside
            // it.
            using var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
            return __item0.DataProvider;
        }
    }
        
    #endregion

    public void Dispose()
    {
        // Only a call for which TryMarkDisposed succeeds goes on to wait and dispose the wrapped
        // object; any other call returns at once.
        if (!_disposeBlockerScopeManager.TryMarkDisposed()) return;
        _disposeBlockerScopeManager.WaitForAllScopesToComplete();
        __item1.Dispose();
    }

    internal GuardFromConcurrentDisposeForConcurrentTemporaryRepositoryWithCommonDataProvider(Object __value)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        _disposeBlockerScopeManager = new DisposeBlockerScopeManager();
        __item0 = (IConcurrentTemporaryRepositoryWithCommonDataProvider)__value;
        __item1 = (IDisposable)__value;
    }

    private readonly IConcurrentTemporaryRepositoryWithCommonDataProvider __item0;
    private readonly IDisposable __item1;
    private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;
}
