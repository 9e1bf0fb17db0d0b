/*
 * Immutable record naming one view and two repository objects, a local and an other family, under
 * a merge conflict identifier.
 */
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.View;

public sealed record ViewLocalVsOtherFamilyCreateCreateConflict(
    MergeConflictId ConflictId,
    ViewId ViewId,
    RepositoryObjectId LocalFamilyId,
    RepositoryObjectId OtherFamilyId)
    : IViewFamilyExclusivityViolationConflict;
