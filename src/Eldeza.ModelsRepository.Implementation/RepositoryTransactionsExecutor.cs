/*
 * Runs one write transaction on a given connection, cleaning up on success and rolling back on any
 * exception before rethrowing it.
 */
using System;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProviderAccess;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Implementation;

internal static class RepositoryTransactionsExecutor
{
    internal static bool TryExecuteTransaction<TWriteConnection>(
        TWriteConnection writeConnection,
        Action<TWriteConnection> transaction,
        IRepositoryDataProvider dataProvider,
        ILogger logger,
        out int transactionNumber
    ) where TWriteConnection : IRepositoryRollbackAccess, IRepositoryCleanupAccess
    {
        Guard.ThrowIf.Argument.IsNull(writeConnection);
        Guard.ThrowIf.Argument.IsNull(logger);
        Guard.ThrowIf.Argument.IsNull(dataProvider);
        Guard.ThrowIf.Argument.IsNull(transaction);
        // A corrupted repository skips the transaction entirely and reports number 0.
        if (dataProvider.IsRepositoryCorrupted())
        {
            transactionNumber = 0;
            return false;
        }
        // The number is read from the lock's sequence before the transaction runs.
        transactionNumber = dataProvider.RwLock.SeqWriteNumber;
        logger.Information($"Executing transaction with id {dataProvider.RwLock.SeqWriteNumber}");
        try
        {
            transaction(writeConnection);
            // Cleanup sits inside the try, so a failing cleanup also triggers Rollback.
            writeConnection.Cleanup();
        }
        catch
        {
            writeConnection.Rollback();
            throw;
        }
        return true;
    }
}
