using Eldeza.Collaboration.Merge.Data.Objects;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.View;

/// <summary>
/// Data form of a view given one exclusive family on each branch: the view and both families.
/// </summary>
public sealed class ViewLocalVsOtherFamilyCreateCreateConflictData : IViewFamilyExclusivityViolationConflictData, ILocalVsOtherFamilyConflictData
{
    public ViewLocalVsOtherFamilyCreateCreateConflictData(IProductViewData viewData, IFamilyData localFamilyData, IFamilyData otherFamilyData)
    {
        Guard.ThrowIf.Argument.IsNull(viewData);
        Guard.ThrowIf.Argument.IsNull(localFamilyData);
        Guard.ThrowIf.Argument.IsNull(otherFamilyData);

        View = viewData;
        LocalFamily = localFamilyData;
        OtherFamily = otherFamilyData;
    }

    public IProductViewData View { get; }

    public IFamilyData LocalFamily { get; }

    public IFamilyData OtherFamily { get; }
}
