/*
 * Checks for a cached repository file and deletes a cache directory.
 */
namespace Eldeza.Api.CollaborationRepository.Collaboration;

internal interface IRepositoryFileSystem
{
    bool RepositoryExists(string repositoryFilePath);

    void DeleteRepositoryDirectory(string repositoryDirectory);
}
