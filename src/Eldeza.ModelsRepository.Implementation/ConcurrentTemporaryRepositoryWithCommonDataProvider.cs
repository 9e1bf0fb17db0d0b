/*
 * Sets up, once per application lifetime scope, a throwaway repository holding common data that
 * other repositories are created from as a template. The constructor makes a fresh temporary
 * directory and creates a new writable project there. It then opens one write connection and lets
 * every initializer write through its queries, in list order, before the connection is disposed.
 * DataProvider exposes the resulting provider; disposal frees it and then removes the directory.
 */
using Eldeza.Container;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.DataStream;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.ConnectionSpecifiers;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Implementation.Connection;
using Prisarix.Scaffolding;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Eldeza.ModelsRepository.Implementation;

/// <summary>
/// Transactional Repository with common data related to whole Constructions Management System
/// (including basic units, graphic symbols, etc.) used as a base for creation of external repositories.
/// </summary>
[Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(Core.Container.LifetimeScopes.IApplicationLifetimeTag))]
internal sealed class ConcurrentTemporaryRepositoryWithCommonDataProvider : BaseDisposable, IConcurrentTemporaryRepositoryWithCommonDataProvider
{
    private readonly IIsolatedLifetimeWrapper<IRepositoryDataProvider> _dataProviderLifetimeWrapper;
    private readonly string _tempProjectDirectory;
    private const string TempProjectName = "tempProject";

    public ConcurrentTemporaryRepositoryWithCommonDataProvider(
        ILifetime repositoryLifeTime,
        IConcurrentRepositoryDataProviderCreator dataProviderCreator,
        IConcurrentConnectionDataAccessProvider dataAccessProvider,
        IReadOnlyList<IRepositoryCommonDataInitializer> initializers)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryLifeTime);
        Guard.ThrowIf.Argument.IsNull(initializers);
        Guard.ThrowIf.Argument.IsNull(dataAccessProvider);
        Guard.ThrowIf.Argument.IsNull(dataProviderCreator);

        // A random name under the system temp path gives each instance its own directory, so
        // separate instances do not share project files.
        _tempProjectDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(_tempProjectDirectory);
        _dataProviderLifetimeWrapper = dataProviderCreator.Create(
            new ProjectLocation(_tempProjectDirectory, TempProjectName),
            new ProjectConfiguration(openExisting: false, _tempProjectDirectory, TempProjectName, isReadOnly: false, collaborationProjectConfiguration: null));
        IRepositoryDataProvider dataProvider = _dataProviderLifetimeWrapper.Value;
        TransactionInfo transactionInfo = new TransactionInfo(TransactionDescription.Default, TransactionMode.Default);
        // The connection is made directly rather than through a connections manager, so its
        // cleanup callback does nothing. The using ends it when the constructor returns.
        using var connection = new RepositoryConnection(repositoryLifeTime, dataProvider, ConnectionSpecifier.CreateWriteConnectionSpecifier(transactionInfo), cleanupAction: _ => { });
        IRepositoryConnectionDataAccess queries = dataAccessProvider.NewConnectionQueries(connection, dataProvider, cacheEnabled: true);
        // With an empty list no common data is written, but the provider is still created.
        foreach (IRepositoryCommonDataInitializer initializer in initializers)
        {
            initializer.Initialize(queries);
        }
    }

    /// <summary>
    /// Gets used repository data provider.
    /// </summary>
    public IRepositoryDataProvider DataProvider => _dataProviderLifetimeWrapper.Value;

    protected override void FreeManagedResources()
    {
        // The provider is disposed before its directory is deleted. The existence check skips
        // deletion when the directory is already gone.
        _dataProviderLifetimeWrapper.Dispose();
        if(Directory.Exists(_tempProjectDirectory))
            Directory.Delete(_tempProjectDirectory, true);
    }
}
