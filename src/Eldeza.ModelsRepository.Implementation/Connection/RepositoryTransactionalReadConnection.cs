/*
 * Extends the read connection with a transaction entry point. The Transaction property creates one
 * RepositoryTransaction on first access and returns that same instance afterwards. Once it has
 * been applied, further Do or Apply calls throw TransactionAlreadyBeenAppliedException, which is
 * also declared here.
 */
using Eldeza.ModelsRepository.Connection;
using System;

namespace Eldeza.ModelsRepository.Implementation.Connection;

internal sealed class RepositoryTransactionalReadConnection : RepositoryReadConnection, IRepositoryTransactionalReadConnection
{
    private          IRepositoryTransactionDo<RepositoryWriteAccess>?     _repositoryTransaction;

    internal RepositoryTransactionalReadConnection(
        IRepositoryConnection              connection,
        IRepositoryConnectionDataAccess    connectionDataAccess) 
        : base( connection, connectionDataAccess )
    {
        // The base constructor already rejects both nulls, so these checks repeat it.
        Guard.ThrowIf.Argument.IsNull( connection,           nameof( connection ) );
        Guard.ThrowIf.Argument.IsNull( connectionDataAccess, nameof( connectionDataAccess ) );
    }

    public IRepositoryTransactionDo<RepositoryWriteAccess> Transaction
    {
        get
        {
            ThrowIfDisposed();
            return _repositoryTransaction ??= new RepositoryTransaction<RepositoryWriteAccess>( Connection, new RepositoryWriteAccess( ConnectionDataAccess, this ) );
        }
    }
}

[Serializable]
public sealed class TransactionAlreadyBeenAppliedException : Exception
{
    public TransactionAlreadyBeenAppliedException() { }
}
