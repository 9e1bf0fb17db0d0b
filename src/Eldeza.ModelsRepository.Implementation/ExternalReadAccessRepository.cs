/*
 * Opens an external repository read-only, based on the common-data template provider, and hands
 * out read connections to it. The constructor builds a read-only project configuration from the
 * given URL and creates a data provider whose wrapper this object owns. Each ReadConnection call
 * pairs a fresh ExternalRepositoryConnection with caching queries. Disposal frees only that
 * wrapper.
 */
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Implementation.Connection;
using Eldeza.ModelsRepository.DataProvider.ConnectionSpecifiers;
using Prisarix.Scaffolding;

namespace Eldeza.ModelsRepository.Implementation;

/// <summary>
/// Repository providing access to external repository data with allowed read access only.
/// Instance of this class is responsible for disposal of its external repository dependency.
/// </summary>
[Core.Container.Attributes.InstancePerRequest(typeof(Core.Container.LifetimeScopes.IApplicationLifetimeTag))]
internal sealed class ExternalReadAccessRepository : Disposable, IExternalReadAccessRepository
{
    private readonly Eldeza.Container.IIsolatedLifetimeWrapper<IRepositoryDataProvider> _dataProviderLifetimeWrapper;
    private readonly IRepositoryDataProvider _dataProvider;
    private readonly IConcurrentConnectionDataAccessProvider _connectionDataAccessProvider;

    public ExternalReadAccessRepository(
        IConcurrentConnectionDataAccessProvider connectionDataAccessProvider,
        IConcurrentRepositoryDataProviderCreator repositoryDataProviderCreator,
        IConcurrentTemporaryRepositoryWithCommonDataProvider temporaryRepositoryWithCommonDataProvider,
        ExternalRepositoryConfiguration configuration)
    {
        Guard.ThrowIf.Argument.IsNull(configuration);
        Guard.ThrowIf.Argument.IsNull(temporaryRepositoryWithCommonDataProvider);
        Guard.ThrowIf.Argument.IsNull(repositoryDataProviderCreator);
        Guard.ThrowIf.Argument.IsNull(connectionDataAccessProvider);

        // isReadOnly is fixed to true whatever the configuration says. The location passed to
        // Create is taken from this project configuration rather than built separately.
        var projectConfiguration = new ProjectConfiguration(configuration.OpenExisting, configuration.Url, isReadOnly: true);
        _dataProviderLifetimeWrapper = repositoryDataProviderCreator.Create(
            projectConfiguration.ProjectLocation,
            projectConfiguration,
            templateDataProviders: [temporaryRepositoryWithCommonDataProvider.DataProvider]);
        _dataProvider = _dataProviderLifetimeWrapper.Value;

        _connectionDataAccessProvider = connectionDataAccessProvider;
    }

    /// <summary>
    /// Provides access to external repository data with allowed read access only.
    /// </summary>
    public IRepositoryReadConnection ReadConnection()
    {
        // These connections are not counted or tracked, so disposing this repository does not wait
        // for any of them to close.
        var connection = new ExternalRepositoryConnection(_dataProvider);
        var queries = _connectionDataAccessProvider.NewConnectionQueries(connection, _dataProvider, cacheEnabled: true);
        return new RepositoryReadConnection(connection, queries);
    }

    protected override void FreeManagedResources()
    {
        _dataProviderLifetimeWrapper.Dispose();
    }
}
