/*
 * Creates concurrent repositories for a project, given either a file path or a project location.
 * The seven services handed to every repository are resolved once, when the factory is built, from
 * either the application-wide resolver or one passed in, and each is checked for null before it is
 * stored. The string overloads reject null or empty paths, wrap them in a ProjectLocation and
 * forward to the location overloads. Those differ only in telling the repository to open an
 * existing project or a new one, and both end in CreateRepository.
 */
using Eldeza.Container;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Api.Repository.Components;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Implementation;
using Eldeza.ModelsRepository.Implementation.Events;
using Eldeza.ModelsRepository.Merge;
using Prisarix.Common.Logging;
using System.Runtime.CompilerServices;

namespace Eldeza.Api.Repository;

public sealed class ApiConcurrentRepositoryFactory
{
    /// <summary>
    /// These fields are set once in the constructor and passed unchanged to each
    /// ConcurrentRepository, so all repositories made by one factory share the same service
    /// instances.
    /// </summary>
    readonly ILifetime             _lifetime;
    readonly IConcurrentConnectionDataAccessProvider _connectionDataAccessProvider;
    readonly IConcurrentRepositoryDataProviderCreator   _repositoryDataProviderCreator;
    readonly IFactory<IRepositoryDataProvider, IModelChangesProcessor>       _modelChangesProcessorFactory;
    readonly IConcurrentTemporaryRepositoryWithCommonDataProvider           _temporaryRepositoryWithCommonDataProvider;
    readonly ILogger _logger;
    readonly IMergeController    _mergeController;

    /// <summary>
    /// Resolves its services from ApplicationScope.ResolverAccess at the moment of construction, so
    /// that scope must already be able to supply all seven.
    /// </summary>
    public ApiConcurrentRepositoryFactory()
        : this(ApplicationScope.ResolverAccess)
    {
    }

    /// <summary>
    /// Each service is resolved here, in the order the last constructor takes them; nothing is
    /// resolved later when a repository is opened.
    /// </summary>
    internal ApiConcurrentRepositoryFactory(ComponentResolverAccess resolverAccess)
        : this(resolverAccess.Resolve<ILifetime>()
             , resolverAccess.Resolve<IConcurrentConnectionDataAccessProvider>()
             , resolverAccess.Resolve<IConcurrentRepositoryDataProviderCreator>()
             , resolverAccess.Resolve<IFactory<IRepositoryDataProvider, IModelChangesProcessor>>()
             , resolverAccess.Resolve<IConcurrentTemporaryRepositoryWithCommonDataProvider>()
             , resolverAccess.Resolve<ILogger>()
             , resolverAccess.Resolve<IMergeController>())
    {
    }

    internal ApiConcurrentRepositoryFactory(ILifetime lifetime
                                , IConcurrentConnectionDataAccessProvider connectionDataAccessProvider
                              , IConcurrentRepositoryDataProviderCreator repositoryDataProviderCreator
                              , IFactory<IRepositoryDataProvider, IModelChangesProcessor> modelChangesProcessorFactory
                              , IConcurrentTemporaryRepositoryWithCommonDataProvider temporaryRepositoryWithCommonDataProvider
                              , ILogger logger
                              , IMergeController mergeController)
    {
        // All seven arguments are checked before any field is assigned, and a null one throws with
        // the parameter's name.
        Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
        Guard.ThrowIf.Argument.IsNull(connectionDataAccessProvider, nameof(connectionDataAccessProvider));
        Guard.ThrowIf.Argument.IsNull(repositoryDataProviderCreator, nameof(repositoryDataProviderCreator));
        Guard.ThrowIf.Argument.IsNull(modelChangesProcessorFactory, nameof(modelChangesProcessorFactory));
        Guard.ThrowIf.Argument.IsNull(temporaryRepositoryWithCommonDataProvider, nameof(temporaryRepositoryWithCommonDataProvider));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        Guard.ThrowIf.Argument.IsNull(mergeController, nameof(mergeController));

        _lifetime = lifetime;
        _connectionDataAccessProvider = connectionDataAccessProvider;
        _repositoryDataProviderCreator = repositoryDataProviderCreator;
        _modelChangesProcessorFactory = modelChangesProcessorFactory;
        _temporaryRepositoryWithCommonDataProvider = temporaryRepositoryWithCommonDataProvider;
        _logger = logger;
        _mergeController = mergeController;
    }

    public IConcurrentRepository OpenRepository(string projectFilePath)
    {
        // An empty path is rejected as well as a null one, before any ProjectLocation is built.
        Guard.ThrowIf.Argument.IsNullOrEmpty(projectFilePath, nameof(projectFilePath));

        return OpenRepository(new ProjectLocation(projectFilePath));
    }

    public IConcurrentRepository OpenNewRepository(string projectFilePath)
    {
        Guard.ThrowIf.Argument.IsNullOrEmpty(projectFilePath, nameof(projectFilePath));

        return OpenNewRepository(new ProjectLocation(projectFilePath));
    }

    public IConcurrentRepository OpenRepository(IProjectLocation projectLocation)
    {
        Guard.ThrowIf.Argument.IsNull(projectLocation, nameof(projectLocation));

        // openExisting is true and the project is at the location's full path; no collaboration
        // configuration is given.
        return CreateRepository(projectLocation, new ProjectConfiguration(openExisting: true, fullPath: projectLocation.FullPath));
    }

    public IConcurrentRepository OpenNewRepository(IProjectLocation projectLocation)
    {
        Guard.ThrowIf.Argument.IsNull(projectLocation, nameof(projectLocation));

        // Differs from OpenRepository only in openExisting being false.
        return CreateRepository(projectLocation, new ProjectConfiguration(openExisting: false, fullPath: projectLocation.FullPath));
    }

    /// <summary>
    /// Builds a fresh ConcurrentRepository on each call with no caching, so opening the same path
    /// twice yields two separate repository objects that share this factory's services.
    /// </summary>
    IConcurrentRepository CreateRepository(IProjectLocation projectLocation, IProjectConfiguration projectConfiguration)
        => new ConcurrentRepository(_lifetime, _connectionDataAccessProvider, _repositoryDataProviderCreator, _modelChangesProcessorFactory,
                                    projectLocation, projectConfiguration, _temporaryRepositoryWithCommonDataProvider, _logger, _mergeController);
}
