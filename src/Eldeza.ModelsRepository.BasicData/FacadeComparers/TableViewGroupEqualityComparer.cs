using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.TableView;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="ITableViewGroup"/> facades by their family and their property values.
/// </summary>
public static class TableViewGroupEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(ITableViewGroup x, ITableViewGroup y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.ParentGroupId, y.ParentGroupId) &&
               Equals(x.GroupUp, y.GroupUp) &&
               Equals(x.InitialValueSettingMethod, y.InitialValueSettingMethod) &&
               Equals(x.InitialCounterValue, y.InitialCounterValue) &&
               Equals(x.Index, y.Index) &&
               Equals(x.NumberOfEmptyRowsBeforeSubGroups, y.NumberOfEmptyRowsBeforeSubGroups) &&
               Equals(x.NumberOfEmptyRowsAfterSubGroups, y.NumberOfEmptyRowsAfterSubGroups);
    }
}
