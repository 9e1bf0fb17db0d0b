using Eldeza.Collaboration.Merge.Data;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Collaboration.Merge.Resolvers;

/// <summary>
/// Applies a resolution of the given kind to the repository.
/// </summary>
internal interface IMergeConflictResolver<in TResolutionData> : IMergeConflictResolver
    where TResolutionData : IMergeConflictResolutionData
{
    void Resolve(IMergeRepositoryWriteAccess repositoryAccess, TResolutionData resolutionData);
}
