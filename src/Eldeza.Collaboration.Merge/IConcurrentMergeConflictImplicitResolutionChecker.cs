using Eldeza.Collaboration.Merge.Data;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Collaboration.Merge;

/// <summary>
/// Tells whether a conflict no longer holds in the repository, so nothing needs to resolve it.
/// </summary>
internal interface IConcurrentMergeConflictImplicitResolutionChecker
{
    bool ResolvedImplicitly(IMergeRepositoryReadAccess readAccess, IMergeConflict conflict);
}
