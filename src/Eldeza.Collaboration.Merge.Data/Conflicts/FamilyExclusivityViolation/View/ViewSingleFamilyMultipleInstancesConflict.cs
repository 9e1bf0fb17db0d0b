using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.View;

/// <summary>
/// After the merge a view holds several families that must be single.
/// </summary>
public sealed record ViewSingleFamilyMultipleInstancesConflict(
    MergeConflictId ConflictId,
    ViewId ViewId,
    ConstantList<RepositoryObjectId> FamilyIds)
    : IViewFamilyExclusivityViolationConflict, ISingleFamilyMultipleInstancesConflict;
