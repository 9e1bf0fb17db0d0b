/*
 * Counts the uncommitted changes in an open repository.
 */
using Eldeza.ModelsRepository;

namespace Eldeza.Api.CollaborationRepository.Extensibility;

internal interface IUncommittedChangesAnalyzer
{
    int CountUncommittedChanges(IConcurrentRepository repository);
}
