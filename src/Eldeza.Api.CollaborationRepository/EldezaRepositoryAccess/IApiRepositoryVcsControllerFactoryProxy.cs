/*
 * Creates a version-control controller bound to one open repository.
 */
using Eldeza.ModelsRepository;
using Eldeza.Api.Repository.VCS;

namespace Eldeza.Api.CollaborationRepository.EldezaRepositoryAccess;

internal interface IApiRepositoryVcsControllerFactoryProxy
{
    IApiRepositoryVcsController Create(IConcurrentRepository repository);
}
