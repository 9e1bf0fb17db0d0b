/*
 * Creates a data provider for a project location and configuration, wrapped with an isolated
 * lifetime, optionally based on template providers passed as params.
 */
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.Container;
using Eldeza.Core.Container.ProjectScope;

namespace Eldeza.ModelsRepository;

public interface IConcurrentRepositoryDataProviderCreator
{
    IIsolatedLifetimeWrapper<IRepositoryDataProvider> Create(
        IProjectLocation projectLocation,
        IProjectConfiguration projectConfiguration,
        params IRepositoryDataProvider[] templateDataProviders);
}
