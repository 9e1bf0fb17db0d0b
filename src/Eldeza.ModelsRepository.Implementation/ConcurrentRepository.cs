using Eldeza.Container;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.ConnectionSpecifiers;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.DataProviderAccess.EventPublisher;
using Eldeza.ModelsRepository.Implementation.Connection;
using Eldeza.ModelsRepository.Implementation.Events;
using Eldeza.ModelsRepository.Merge;
using Prisarix.Common.Logging;
using Prisarix.Scaffolding;
using System;

namespace Eldeza.ModelsRepository.Implementation;

/// <summary>
/// Concurrent implementation of repository.
/// Allows to execute read, write, undo/redo and create snapshots transactions simultaneously.
/// </summary>
[Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(Core.Container.LifetimeScopes.IProjectLifetimeTag))]
internal sealed class ConcurrentRepository : BaseDisposable, IConcurrentRepository
{
    /// <summary>
    /// Owns the data provider's lifetime; disposed last in FreeManagedResources, after the reactor
    /// is removed and connections are drained.
    /// </summary>
    private readonly IIsolatedLifetimeWrapper<IRepositoryDataProvider> _dataProviderLifetimeWrapper;
    private readonly IRepositoryDataProvider _dataProvider;
    private readonly IConcurrentConnectionDataAccessProvider _connectionDataAccessProvider;
    private readonly IModelChangesProcessor _modelChangesProcessor;
    private readonly ILogger _logger;
    private readonly IMergeController _mergeController;
    private readonly ConcurrentRepositoryConnectionsManager _connectionsManager;

    public ConcurrentRepository(
        ILifetime repositoryLifetime,
        IConcurrentConnectionDataAccessProvider connectionDataAccessProvider,
        IConcurrentRepositoryDataProviderCreator repositoryDataProviderCreator,
        IFactory<IRepositoryDataProvider, IModelChangesProcessor> modelChangesProcessorFactory,
        Core.Container.ProjectScope.IProjectLocation location,
        Core.Container.ProjectScope.IProjectConfiguration configuration,
        IConcurrentTemporaryRepositoryWithCommonDataProvider temporaryRepositoryWithCommonDataProvider,
        ILogger logger,
        IMergeController mergeController)
    {
        Guard.ThrowIf.Argument.IsNull(temporaryRepositoryWithCommonDataProvider);
        Guard.ThrowIf.Argument.IsNull(repositoryLifetime);
        Guard.ThrowIf.Argument.IsNull(modelChangesProcessorFactory);
        Guard.ThrowIf.Argument.IsNull(logger);
        Guard.ThrowIf.Argument.IsNull(repositoryDataProviderCreator);
        Guard.ThrowIf.Argument.IsNull(configuration);
        Guard.ThrowIf.Argument.IsNull(location);
        Guard.ThrowIf.Argument.IsNull(connectionDataAccessProvider);
        Guard.ThrowIf.Argument.IsNull(mergeController);

        _connectionDataAccessProvider = connectionDataAccessProvider;
        _logger = logger;
        // The common-data store is passed as a template, so this project's provider is built on
        // top of the shared reference data.
        _dataProviderLifetimeWrapper = repositoryDataProviderCreator.Create(
            location,
            configuration,
            templateDataProviders: [temporaryRepositoryWithCommonDataProvider.DataProvider]);
        _dataProvider = _dataProviderLifetimeWrapper.Value;
        _modelChangesProcessor = modelChangesProcessorFactory.Create(repositoryLifetime, _dataProvider);
        // Registered once here and removed in FreeManagedResources, where removal is asserted;
        // adding it elsewhere would make that invariant fail.
        _dataProvider.EventReactorController.AddReactor(_modelChangesProcessor);
        _mergeController = mergeController;
        // Every connection below goes through this manager, so disposal can wait until all of them
        // are closed before the data provider is released.
        _connectionsManager = new ConcurrentRepositoryConnectionsManager(repositoryLifetime);
    }

    /// <summary>
    /// Occurs when repository is corrupted due to some exception during execution of <see cref="TryExecuteTransaction(Action{RepositoryWriteAccess}, TransactionInfo)"/>
    /// or <see cref="TryExecuteTransaction(Action{RepositoryWriteAccess}, TransactionInfo, out int)"/> method.
    /// </summary>
    public event EventHandler? RepositoryCorrupted;

    public IVCSReadConnection VCSReadConnection()
    {
        return new VCSReadConnection(NewReadRepositoryConnection());
    }

    public IRepositoryReadConnection ReadConnection(bool enableCaching)
    {
        var connection = NewReadRepositoryConnection();
        var queries = _connectionDataAccessProvider.NewConnectionQueries(connection, _dataProvider, enableCaching);
        return new RepositoryReadConnection(connection, queries);
    }

    public IRepositoryTransactionalReadConnection TransactionalConnection(bool enableCaching)
    {
        var connection = NewReadRepositoryConnection();
        var queries = _connectionDataAccessProvider.NewConnectionQueries(connection, _dataProvider, enableCaching);
        return new RepositoryTransactionalReadConnection(connection, queries);
    }

    /// <summary>
    /// Attempts to execute vcs write transaction. It is not guaranteed that transaction writes will be saved to persistence storage
    /// even if this method returns <see langword="true"/>, i.e. no exception has been thrown during transaction execution.
    /// </summary>
    /// <param name="transaction">The transaction to be executed</param>
    /// <param name="transactionInfo">Transaction Description</param>
    /// <returns><see langword="true"/> when transaction has been performed without any exceptions, <see langword="false"/> if exception has been thrown.</returns>
    /// <exception cref="RepositoryCorruptedException">Occurs in case when repository corruption has been detected.</exception>
    public bool TryExecuteVCSWriteTransaction(Action<VCSWriteConnection> transaction, TransactionInfo transactionInfo)
    {
        Guard.ThrowIf.Argument.IsNull(transaction);
        // The VCS connection wraps this connection's accesses without owning it, so the using
        // keeps it closed after the transaction on every path.
        using var connection = NewWriteRepositoryConnection(transactionInfo);
        var vcsWriteConnection = new VCSWriteConnection(
            connection.ReadAccess(),
            connection.WriteAccess());
        return TryExecuteTransactionInternal(vcsWriteConnection, transaction, out _);
    }

    /// <summary>
    /// Attempts to execute transaction. It is not guaranteed that transaction writes will be saved to persistence storage
    /// even if this method returns <see langword="true"/>, i.e. no exception has been thrown during transaction execution.
    /// </summary>
    /// <param name="transaction">The transaction to be executed</param>
    /// <param name="transactionInfo">Transaction Description</param>
    /// <returns><see langword="true"/> when transaction has been performed without any exceptions, <see langword="false"/> if exception has been thrown.</returns>
    /// <exception cref="RepositoryCorruptedException">Occurs in case when repository corruption has been detected.</exception>
    public bool TryExecuteTransaction(Action<RepositoryWriteAccess> transaction, TransactionInfo transactionInfo)
    {
        Guard.ThrowIf.Argument.IsNull(transaction);
        return TryExecuteTransaction(transaction, transactionInfo, out _);
    }

    public bool TryExecuteTransaction(Action<RepositoryWriteAccess> transaction, TransactionInfo transactionInfo, out int transactionNumber)
    {
        Guard.ThrowIf.Argument.IsNull(transaction);
        // No using here: the connection is handed to the read connection below, which is disposed
        // instead.
        var connection = NewWriteRepositoryConnection(transactionInfo);
        var queries = _connectionDataAccessProvider.NewConnectionQueries(connection, _dataProvider, true);
        using var readConnection = new RepositoryReadConnection(connection, queries);
        var transactionWriteConnection = new RepositoryWriteAccess(queries, readConnection);
        return TryExecuteTransactionInternal(transactionWriteConnection, transaction, out transactionNumber);
    }

    /// <summary>
    /// Attempts to execute undo or redo transaction
    /// The transaction must also not perform writes unrelated to the undo operation.
    /// Note that read actions allowed in the transaction are restricted by the repository version only on commit transaction phase, and not on read phase.
    /// </summary>
    /// <param name="atomicTransaction">The transaction to be executed</param>
    /// <returns><see langword="true"/> when transaction has been performed without any exceptions, <see langword="false"/> if exception has been thrown.</returns>
    /// <exception cref="RepositoryCorruptedException">Occurs in case when repository corruption has been detected.</exception>
    public bool TryExecuteUndoRedoTransaction(Action<AtomicUndoRedoConnection> atomicTransaction)
    {
        Guard.ThrowIf.Argument.IsNull(atomicTransaction);
        // Undo/redo has no description of its own, so it always runs as a default-mode
        // transaction.
        using var connection = NewWriteRepositoryConnection(TransactionDescription.Default);
        var undoRedoConnection = new AtomicUndoRedoConnection(
            connection.WriteAccess(),
            connection.ReadAccess());
        return TryExecuteTransactionInternal(undoRedoConnection, atomicTransaction, out _);
    }

    public bool TryExecuteMergeTransaction(Action<MergeConnection> transaction)
    {
        Guard.ThrowIf.Argument.IsNull(transaction);
        // As in TryExecuteTransaction, ownership passes to the read connection, so this connection
        // is not disposed directly.
        var connection = NewWriteRepositoryConnection(TransactionDescription.Default);
        var queries = _connectionDataAccessProvider.NewConnectionQueries(connection, _dataProvider, true);
        using var readConnection = new RepositoryReadConnection(connection, queries);
        var transactionWriteConnection = new RepositoryWriteAccess(queries, readConnection);
        // Merge writes get the event publisher so that merged changes are published like ordinary
        // writes.
        IRepositoryEventPublisherController eventPublisherController = _dataProvider.EventPublisherController;
        var mergeWriteAccess = new MergeRepositoryWriteAccess(queries, transactionWriteConnection, eventPublisherController);
        var mergeConnection = new MergeConnection(mergeWriteAccess, _mergeController);
        return TryExecuteTransactionInternal(mergeConnection, transaction, out _);
    }

    private IRepositoryConnection NewReadRepositoryConnection()
    {
        return _connectionsManager.NewConnection(ConnectionSpecifier.CreateReadConnectionSpecifier(), _dataProvider);
    }

    private IRepositoryConnection NewWriteRepositoryConnection(TransactionInfo transactionInfo)
    {
        return _connectionsManager.NewConnection(ConnectionSpecifier.CreateWriteConnectionSpecifier(transactionInfo), _dataProvider);
    }

    /// <summary>
    /// Overload for transactions without caller info; it always uses TransactionMode.Default.
    /// </summary>
    private IRepositoryConnection NewWriteRepositoryConnection(TransactionDescription transactionDescription = TransactionDescription.Default)
    {
        return NewWriteRepositoryConnection(new TransactionInfo(transactionDescription, TransactionMode.Default));
    }

    /// <summary>
    /// Shared wrapper for every write kind. A corruption exception raises RepositoryCorrupted
    /// before it is rethrown, so subscribers hear of it even when the caller only sees the throw.
    /// </summary>
    private bool TryExecuteTransactionInternal<TWriteConnection>(TWriteConnection writeConnection, Action<TWriteConnection> transaction, out int transactionNumber)
        where TWriteConnection : IRepositoryRollbackAccess, IRepositoryCleanupAccess
    {
        try
        {
            return RepositoryTransactionsExecutor.TryExecuteTransaction(writeConnection, transaction, _dataProvider, _logger, out transactionNumber);
        }
        catch (DataProvider.Exceptions.RepositoryCorruptedException)
        {
            // Subscribers run on the thread that ran the failing transaction, before the exception
            // reaches the caller.
            RepositoryCorrupted?.Invoke(this, EventArgs.Empty);
            throw;
        }
    }

    /// <summary>
    /// Order matters: connections are drained first so no transaction runs on the provider while
    /// the reactor is removed and the provider is disposed.
    /// </summary>
    protected override void FreeManagedResources()
    {
        _connectionsManager.Dispose();
        Guard.ThrowIf.Invariant.Failed(_dataProvider.EventReactorController.RemoveReactor(_modelChangesProcessor), "reactorRemoved");
        // Read before disposal, because disposal failure is only tolerated when the store was
        // already corrupted.
        bool isRepositoryCorrupted = _dataProvider.IsRepositoryCorrupted();
        try
        {
            _dataProviderLifetimeWrapper.Dispose();
        }
        catch when (isRepositoryCorrupted)
        {
            _logger.Error("Exception when disposing a data provider");
        }
    }
}
