/*
 * Carries the results of a sheet stamp check: a list of violations and the set of sheet ids that
 * count as fully stamped. Both collections are fixed at construction and exposed read-only, so
 * consumers can share an instance without copying.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

public sealed class SheetStampChecksData {
  public SheetStampChecksData(ConstantList<SheetStampViolation> violations,
      ConstantSet<ViewId> fullyStampedSheetIds) {

    // The guard throws when IsValid is false, so an uninitialized default collection never reaches
    // the properties and later reads need no validity check.
    Guard.ThrowIf.Argument.IsStructNotInitialized(violations.IsValid, nameof(violations));
    Guard.ThrowIf.Argument.IsStructNotInitialized(fullyStampedSheetIds.IsValid, nameof(fullyStampedSheetIds));
    Violations = violations;
    FullyStampedSheetIds = fullyStampedSheetIds;
  }

  public ConstantList<SheetStampViolation> Violations { get; }
  public ConstantSet<ViewId> FullyStampedSheetIds { get; }
}
