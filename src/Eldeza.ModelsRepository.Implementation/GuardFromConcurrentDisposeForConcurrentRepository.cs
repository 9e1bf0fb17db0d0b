/*
 * Wraps a concurrent repository so that its disposal is coordinated with calls still in progress.
 * Every member opens a scope from a per-instance DisposeBlockerScopeManager before forwarding, and
 * the using declaration ends that scope when the member returns or throws. Dispose first marks the
 * manager disposed, then waits for open scopes to complete, and only then disposes the wrapped
 * object. The wrapped object's RepositoryCorrupted event is relayed with this wrapper as sender.
 */
using Eldeza.Interceptors;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Scaffolding;
using System;
using System.Diagnostics;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;

namespace Eldeza.ModelsRepository.Implementation;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class GuardFromConcurrentDisposeForConcurrentRepository :
    IConcurrentRepository, IConcurrentVCSRepository, IDisposable
{

    #region Implementation of interface "Eldeza.ModelsRepository.IConcurrentRepository"

    private event EventHandler Eldeza_ModelsRepository_IConcurrentRepository_RepositoryCorrupted;

    event EventHandler IConcurrentRepository.RepositoryCorrupted
    {
        add
        {
            // Subscribing and unsubscribing also hold a scope, the same as repository calls, so
            // they are covered by the wait in Dispose.
            using var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
            Eldeza_ModelsRepository_IConcurrentRepository_RepositoryCorrupted += value;
        }
        remove
        {
            using var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
            Eldeza_ModelsRepository_IConcurrentRepository_RepositoryCorrupted -= value;
        }
    }

    /// <summary>
    /// Re-raises the wrapped object's event to this wrapper's subscribers with this wrapper as
    /// sender. It does nothing when nobody has subscribed.
    /// </summary>
    private void Eldeza_ModelsRepository_IConcurrentRepository_EventHandler_RepositoryCorrupted(object sender, EventArgs e)
    {
        Eldeza_ModelsRepository_IConcurrentRepository_RepositoryCorrupted?.Invoke(this, (EventArgs)e);
    }

    #endregion

    /// <summary>
    /// Creates its own DisposeBlockerScopeManager, so the guard is per wrapper instance. Two
    /// wrappers around the same object do not coordinate with each other.
    /// </summary>
    internal GuardFromConcurrentDisposeForConcurrentRepository(Object __value)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        _disposeBlockerScopeManager = new DisposeBlockerScopeManager();
        __item0 = (IConcurrentRepository)__value;
        __item1 = (IConcurrentVCSRepository)__value;
        __item2 = (IDisposable)__value;
        __item0.RepositoryCorrupted += Eldeza_ModelsRepository_IConcurrentRepository_EventHandler_RepositoryCorrupted;
    }

    private readonly IConcurrentRepository __item0;
    private readonly IConcurrentVCSRepository __item1;
    private readonly IDisposable __item2;
    private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;

    #region Implementation of interface "Eldeza.ModelsRepository.IConcurrentRepository"

    public IRepositoryReadConnection ReadConnection(System.Boolean enableCaching)
    {
        // The using declaration keeps the scope open until the method returns, including while the
        // wrapped call runs. The returned connection is not guarded, so later use of it happens
        // outside any scope.
        using var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        return __item0.ReadConnection(enableCaching);
    }

    public IRepositoryTransactionalReadConnection TransactionalConnection(System.Boolean enableCaching)
    {
        using var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        return __item0.TransactionalConnection(enableCaching);
    }

    public Boolean TryExecuteTransaction(System.Action<RepositoryWriteAccess> transaction, TransactionInfo transactionInfo)
    {
        // The transaction callback runs inside the wrapped call, so the whole transaction is
        // covered by the scope.
        using var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        return __item0.TryExecuteTransaction(transaction, transactionInfo);
    }

    public Boolean TryExecuteTransaction(System.Action<RepositoryWriteAccess> transaction, TransactionInfo transactionInfo, out System.Int32 transactionNumber)
    {
        using var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        return __item0.TryExecuteTransaction(transaction, transactionInfo, out transactionNumber);
    }

    public Boolean TryExecuteUndoRedoTransaction(System.Action<AtomicUndoRedoConnection> atomicTransaction)
    {
        using var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        return __item0.TryExecuteUndoRedoTransaction(atomicTransaction);
    }

    public Boolean TryExecuteMergeTransaction(System.Action<MergeConnection> transaction)
    {
        using var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        return __item0.TryExecuteMergeTransaction(transaction);
    }

    #endregion

    #region Implementation of interface "Eldeza.ModelsRepository.IConcurrentVCSRepository"

    public IVCSReadConnection VCSReadConnection()
    {
        using var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        return __item1.VCSReadConnection();
    }

    public Boolean TryExecuteVCSWriteTransaction(System.Action<VCSWriteConnection> transaction, TransactionInfo transactionInfo)
    {
        using var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        return __item1.TryExecuteVCSWriteTransaction(transaction, transactionInfo);
    }

    #endregion

    #region Implementation of interface "System.IDisposable"
        
    /// <summary>
    /// The order matters. Marking disposed comes before the wait, and the wait comes before
    /// __item2.Dispose, so the wrapped object is disposed only after the open scopes have
    /// completed. When TryMarkDisposed returns false, this call returns without waiting or
    /// disposing.
    /// </summary>
    public void Dispose()
    {
        if (!_disposeBlockerScopeManager.TryMarkDisposed()) return;
        _disposeBlockerScopeManager.WaitForAllScopesToComplete();
        __item2.Dispose();
    }

    #endregion
}
