/*
 * Opens an existing repository, or creates a new one, at a given project location.
 */
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;

namespace Eldeza.Api.CollaborationRepository.EldezaRepositoryAccess;

internal interface IApiConcurrentRepositoryFactoryProxy
{
    IConcurrentRepository OpenRepository(IProjectLocation projectLocation);

    IConcurrentRepository OpenNewRepository(IProjectLocation projectLocation);
}
