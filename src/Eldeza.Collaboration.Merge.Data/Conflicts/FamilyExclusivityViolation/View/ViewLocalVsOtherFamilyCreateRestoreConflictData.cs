using Eldeza.Collaboration.Merge.Data.Objects;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.View;

/// <summary>
/// Data form of a view given an exclusive family on one branch while the other restored one: the view,
/// both families and which side used the restored one.
/// </summary>
public sealed class ViewLocalVsOtherFamilyCreateRestoreConflictData : IViewFamilyExclusivityViolationConflictData, ICreateRestoreFamilyConflictData
{
    public ViewLocalVsOtherFamilyCreateRestoreConflictData(IProductViewData viewData, IFamilyData localFamilyData, IFamilyData otherFamilyData, bool restoredUsedInLocal)
    {
        Guard.ThrowIf.Argument.IsNull(viewData);
        Guard.ThrowIf.Argument.IsNull(localFamilyData);
        Guard.ThrowIf.Argument.IsNull(otherFamilyData);

        View = viewData;
        LocalFamily = localFamilyData;
        OtherFamily = otherFamilyData;
        RestoredUsedInLocal = restoredUsedInLocal;
    }

    public IProductViewData View { get; }

    public IFamilyData LocalFamily { get; }

    public IFamilyData OtherFamily { get; }

    public bool RestoredUsedInLocal { get; }
}
