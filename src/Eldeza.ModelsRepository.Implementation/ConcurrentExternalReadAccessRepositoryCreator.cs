/*
 * Opens an existing external repository for read access. Create wraps the path in an
 * ExternalRepositoryConfiguration with the open-existing flag set to true, then delegates to the
 * injected factory, passing the caller's lifetime through unchanged.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    sealed class ConcurrentExternalReadAccessRepositoryCreator : IConcurrentExternalRepositoryCreator<IExternalReadAccessRepository>
	{
        public ConcurrentExternalReadAccessRepositoryCreator(IFactory<ExternalRepositoryConfiguration, IExternalReadAccessRepository> factory)
        {
            Guard.ThrowIf.Argument.IsNull(factory);

            _factory = factory;
        }

        public IExternalReadAccessRepository Create(ILifetime externalRepositoryLifetime, string repositoryPath)
		{
            Guard.ThrowIf.Argument.IsNull(repositoryPath);
            Guard.ThrowIf.Argument.IsNull(externalRepositoryLifetime);

            var configuration = new ExternalRepositoryConfiguration(repositoryPath, OpenExisting);

            return _factory.Create(externalRepositoryLifetime, configuration);
        }

        private readonly IFactory<ExternalRepositoryConfiguration, IExternalReadAccessRepository> _factory;
        /// <summary>
        /// Passed as the second ExternalRepositoryConfiguration argument; the write-access creator
        /// passes false here instead.
        /// </summary>
        private const bool OpenExisting = true;
    }
}
