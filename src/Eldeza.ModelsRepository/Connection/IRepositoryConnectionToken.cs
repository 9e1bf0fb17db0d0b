/*
 * Identifies a repository connection by the project location it belongs to.
 */
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Connection;

public interface IRepositoryConnectionToken
{
    IProjectLocation ProjectLocation { get; }
}
