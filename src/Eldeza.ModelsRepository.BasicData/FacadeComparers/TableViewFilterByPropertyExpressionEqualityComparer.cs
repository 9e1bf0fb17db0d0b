using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.TableView;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="ITableViewFilterByPropertyExpression"/> facades by their family and their property values.
/// </summary>
public static class TableViewFilterByPropertyExpressionEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(ITableViewFilterByPropertyExpression x, ITableViewFilterByPropertyExpression y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.FilterByFamilyId, y.FilterByFamilyId) &&
               Equals(x.PropertyId, y.PropertyId) &&
               Equals(x.Expression, y.Expression) &&
               (x.FiltersByPropertyConditionsIds == null ? y.FiltersByPropertyConditionsIds == null : y.FiltersByPropertyConditionsIds != null && x.FiltersByPropertyConditionsIds.SequenceEqual(y.FiltersByPropertyConditionsIds));
    }
}
