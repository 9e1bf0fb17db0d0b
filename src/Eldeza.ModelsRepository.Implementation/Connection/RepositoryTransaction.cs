/*
 * Collects write actions and runs them once as a single transaction on a connection. Do and Then
 * only queue actions. Apply may be called only once: it checks the connection's pending writers
 * and closing flag, upgrades the connection to writing, and runs the actions in order. It then
 * calls Cleanup, or, if an action or Cleanup throws, calls Rollback and rethrows. The connection
 * is terminated on every exit path of Apply.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Prisarix.Scaffolding;
using System;
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.Implementation.Connection;

internal sealed class RepositoryTransaction<TWriteAccess> : IRepositoryTransactionDo<TWriteAccess>, IRepositoryTransactionThen<TWriteAccess>
    where TWriteAccess : IRepositoryRollbackAccess, IRepositoryCleanupAccess
{
    private readonly List<Action<TWriteAccess>>  _actions = new();
    private readonly IRepositoryConnection      _connection;
    private readonly TWriteAccess               _repositoryWriteAccess;

    /// <summary>
    /// Set at the start of Apply, even when Apply returns early, so a transaction can never be
    /// retried or extended afterwards.
    /// </summary>
    private          bool   _isApplied;

    internal RepositoryTransaction(IRepositoryConnection connection, TWriteAccess repositoryWriteAccess)
    {
        Guard.ThrowIf.Argument.IsNull( repositoryWriteAccess, nameof( repositoryWriteAccess ) );
        Guard.ThrowIf.Argument.IsNull(  connection,           nameof( connection ) );

        _connection            = connection;
        _repositoryWriteAccess = repositoryWriteAccess;
    }

    public IRepositoryTransactionThen<TWriteAccess> Then( Action<TWriteAccess> action )
    {
        Guard.ThrowIf.Argument.IsNull( action, nameof( action ) );

        // Then has exactly the same effect as Do.
        return Do( action );
    }

    public IRepositoryTransactionThen<TWriteAccess> Do( Action<TWriteAccess> action )
    {
        ThrowIfApplied();
        Guard.ThrowIf.Argument.IsNull( action, nameof( action ) );

        _actions.Add( action );

        return this;
    }

    public RepositoryTransactionApplyStatus Apply( TransactionInfo transactionInfo )
    {
        ThrowIfApplied();

        _isApplied = true;

        try
        {
            // A busy or closing repository is rejected before any upgrade is attempted. The queued
            // actions are then discarded, because the transaction is already marked applied.
            if( _connection.HasPendingWriters )
                return RepositoryTransactionApplyStatus.RepositoryIsBusy;

            if( _connection.RepositoryToBeClosed )
                return RepositoryTransactionApplyStatus.Failed;

            UpgradeToWriteResult upgradeToWriteResult = _connection.UpgradeToWrite( transactionInfo );

            switch( upgradeToWriteResult )
            {
                case UpgradeToWriteResult.WaitForLock:
                    return RepositoryTransactionApplyStatus.RepositoryIsBusy;

                case UpgradeToWriteResult.Failed:
                    return RepositoryTransactionApplyStatus.Failed;

                case UpgradeToWriteResult.Success:
                    try
                    {
                        foreach( Action<TWriteAccess> action in _actions )
                            action( _repositoryWriteAccess );

                        _repositoryWriteAccess.Cleanup();
                    }
                    catch( Exception )
                    {
                        // Rollback also covers a throwing Cleanup, and the original exception is
                        // rethrown afterwards.
                        _repositoryWriteAccess.Rollback();
                        throw;
                    }

                    return RepositoryTransactionApplyStatus.Success;

                default:
                    throw new ArgumentOutOfRangeException(
                        nameof(upgradeToWriteResult),
                        upgradeToWriteResult,
                        null );
            }
        }
        finally
        {
            // Runs on every return and exception, including the early busy and failed results.
            _connection.TerminateConnection();
        }
    }

    #region[impl]

    private void ThrowIfApplied()
    {
        if( _isApplied )
            throw new TransactionAlreadyBeenAppliedException();
    }

    #endregion
}
