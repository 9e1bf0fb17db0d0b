using Eldeza.Collaboration.Merge.Data;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Collaboration.Merge;

/// <summary>
/// Applies a resolution the user chose for a conflict to the repository.
/// </summary>
internal interface IConcurrentMergeConflictsResolver
{
    void Resolve(IMergeRepositoryWriteAccess repositoryAccess, IMergeConflictResolutionData resolutionData);
}
