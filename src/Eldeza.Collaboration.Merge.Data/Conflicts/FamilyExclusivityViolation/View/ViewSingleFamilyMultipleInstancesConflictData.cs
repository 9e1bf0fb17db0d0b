using Eldeza.Collaboration.Merge.Data.Objects;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.View;

/// <summary>
/// Data form of a view that holds several instances of one exclusive family: the view and the families.
/// </summary>
public sealed record ViewSingleFamilyMultipleInstancesConflictData(
    IProductViewData View,
    ConstantList<IFamilyData> Families
) : IViewFamilyExclusivityViolationConflictData, ISingleFamilyMultipleInstancesConflictData;
