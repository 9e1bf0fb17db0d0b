/*
 * A value-equal record used as a merge-conflict resolution payload, holding a constant list of
 * family ids plus one id to keep.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Resolutions;

public sealed record RemoveSameProductFamiliesExceptOneResolutionData(
    ConstantList<RepositoryObjectId> AllFamilies,
    RepositoryObjectId FamilyToKeep
) : IMergeConflictResolutionData;
