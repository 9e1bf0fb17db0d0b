using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.View;

/// <summary>
/// One side created a family for a view and the other restored another one of the same view.
/// Only identifiers are carried, no operations.
/// </summary>
public sealed record ViewLocalVsOtherFamilyCreateRestoreConflict(
    MergeConflictId ConflictId,
    ViewId ViewId,
    RepositoryObjectId LocalFamilyId,
    RepositoryObjectId OtherFamilyId,
    bool RestoredUsedInLocal)
    : IViewFamilyExclusivityViolationConflict, ICreateRestoreFamilyConflict;
