/*
 * Like the product variant, but with a view id added: a list of family ids plus one id to keep.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Resolutions;

public sealed record RemoveSameViewFamiliesExceptOneResolutionData(
    ViewId ViewId,
    ConstantList<RepositoryObjectId> AllFamilies,
    RepositoryObjectId FamilyToKeep
) : IMergeConflictResolutionData;
