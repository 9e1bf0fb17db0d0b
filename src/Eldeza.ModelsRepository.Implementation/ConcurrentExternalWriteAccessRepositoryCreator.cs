/*
 * Creates an external repository for write access, then makes sure its graphic symbols folder
 * exists on disk. Create builds an ExternalRepositoryConfiguration with the open-existing flag
 * false and asks the injected factory for the repository. Only afterwards does it derive the
 * folder path from the repository's ProjectLocation.
 */
using System.IO;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.GraphicSymbol;

namespace Eldeza.ModelsRepository.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    sealed class ConcurrentExternalWriteAccessRepositoryCreator : IConcurrentExternalRepositoryCreator<IExternalWriteAccessRepository>
	{
        public ConcurrentExternalWriteAccessRepositoryCreator(IFactory<ExternalRepositoryConfiguration, IExternalWriteAccessRepository> factory, IProjectGraphicSymbolsFoldersProvider graphicSymbolsFoldersProvider)
		{
            Guard.ThrowIf.Argument.IsNull(graphicSymbolsFoldersProvider);
			Guard.ThrowIf.Argument.IsNull(factory);

			_factory = factory;
			_graphicSymbolsFoldersProvider = graphicSymbolsFoldersProvider;
		}

        public IExternalWriteAccessRepository Create(ILifetime externalRepositoryLifetime, string repositoryPath)
		{
            Guard.ThrowIf.Argument.IsNull(repositoryPath);
            Guard.ThrowIf.Argument.IsNull(externalRepositoryLifetime);

            var configuration = new ExternalRepositoryConfiguration(repositoryPath, OpenExisting);

            var repository = _factory.Create(externalRepositoryLifetime, configuration);

            // Directory.CreateDirectory does nothing if the folder already exists. It must run
            // after the factory call because the path depends on the created repository's
            // ProjectLocation. If it throws, the repository is not returned to the caller.
            System.IO.Directory.CreateDirectory(_graphicSymbolsFoldersProvider.Provide(repository.ProjectLocation));

			return repository;
		}

        private readonly IFactory<ExternalRepositoryConfiguration, IExternalWriteAccessRepository> _factory;
        private readonly IProjectGraphicSymbolsFoldersProvider _graphicSymbolsFoldersProvider;
        private const bool OpenExisting = false;
	}
}
