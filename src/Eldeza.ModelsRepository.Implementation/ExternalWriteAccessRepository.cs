/*
 * Opens an external repository for writing and runs transactions against it. The constructor
 * builds a data provider from the given configuration, passing the temporary repository's data
 * provider as its only additional provider, and keeps the lifetime wrapper so it can be released
 * later. Each TryExecuteTransaction call opens a fresh write connection, wraps it for reading and
 * writing, and hands it to RepositoryTransactionsExecutor, which chooses between cleanup and
 * rollback. Disposal releases the connections manager and then the data provider.
 */
using System;
using Eldeza.Container;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.ConnectionSpecifiers;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Implementation.Connection;
using Prisarix.Common.Logging;
using Prisarix.Scaffolding;

namespace Eldeza.ModelsRepository.Implementation;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ExternalWriteAccessRepository : Disposable, IExternalWriteAccessRepository
{
    /// <summary>
    /// Kept so it can be disposed in FreeManagedResources; _dataProvider is its Value.
    /// </summary>
    private readonly IIsolatedLifetimeWrapper<IRepositoryDataProvider> _dataProviderLifetimeWrapper;
    private readonly IRepositoryDataProvider _dataProvider;
    private readonly ILogger _logger;
    private readonly IConcurrentConnectionDataAccessProvider _connectionDataAccessProvider;
    private readonly ConcurrentRepositoryConnectionsManager _connectionsManager;

    public ExternalWriteAccessRepository(
        ILifetime repositoryLifetime,
        ILogger logger,
        IConcurrentConnectionDataAccessProvider connectionDataAccessProvider,
        IConcurrentRepositoryDataProviderCreator repositoryDataProviderCreator,
        IConcurrentTemporaryRepositoryWithCommonDataProvider temporaryRepositoryWithCommonDataProvider,
        ExternalRepositoryConfiguration configuration)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryLifetime);
        Guard.ThrowIf.Argument.IsNull(logger);
        Guard.ThrowIf.Argument.IsNull(temporaryRepositoryWithCommonDataProvider);
        Guard.ThrowIf.Argument.IsNull(connectionDataAccessProvider);
        Guard.ThrowIf.Argument.IsNull(configuration);
        Guard.ThrowIf.Argument.IsNull(repositoryDataProviderCreator);

        // The connections manager is given the repository lifetime and is disposed together with
        // this object.
        _connectionsManager = new ConcurrentRepositoryConnectionsManager(repositoryLifetime);
        // Only OpenExisting and Url come from the external configuration; the remaining three
        // arguments are fixed.
        var projectConfiguration = new ProjectConfiguration(configuration.OpenExisting, configuration.Url, false, null, null);
        _dataProviderLifetimeWrapper = repositoryDataProviderCreator.Create(
            projectConfiguration.ProjectLocation,
            projectConfiguration,
            new[] { temporaryRepositoryWithCommonDataProvider.DataProvider }
        );
        _dataProvider = _dataProviderLifetimeWrapper.Value;
        _logger = logger;
        _connectionDataAccessProvider = connectionDataAccessProvider;
    }

    public IProjectLocation ProjectLocation => _dataProvider.ProjectLocation;

    public bool TryExecuteTransaction(Action<RepositoryWriteAccess> transaction, TransactionInfo transactionInfo)
    {
        Guard.ThrowIf.Argument.IsNull(transaction);
        // The argument check comes before the disposed check, so a null transaction is reported
        // even on a disposed repository.
        ThrowIfDisposed();
        var connectionSpecifier = ConnectionSpecifier.CreateWriteConnectionSpecifier(transactionInfo);
        var connection = _connectionsManager.NewConnection(connectionSpecifier, _dataProvider);
        // Caching is always requested for connections opened here.
        var connectionDataAccess = _connectionDataAccessProvider.NewConnectionQueries(connection, _dataProvider, true);
        // Disposed when the method ends, whether the executor returns or throws.
        using var readConnection = new RepositoryReadConnection(connection, connectionDataAccess);
        // The transaction number is discarded. A false result means the executor found the
        // repository corrupted and did not run the transaction.
        return RepositoryTransactionsExecutor.TryExecuteTransaction(
            new RepositoryWriteAccess(connectionDataAccess, readConnection),
            transaction,
            _dataProvider,
            _logger,
            out _
        );
    }

    protected override void FreeManagedResources()
    {
        _connectionsManager.Dispose();
        _dataProviderLifetimeWrapper.Dispose();
    }
}
