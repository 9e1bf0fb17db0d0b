/*
 * Creates an external repository of type TRepository from a lifetime and a repository path.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.Container;

namespace Eldeza.ModelsRepository.Implementation;

public interface IConcurrentExternalRepositoryCreator<out TRepository> where TRepository : IExternalRepository
{
    TRepository Create( ILifetime externalRepositoryLifetime, string repositoryPath );
}
