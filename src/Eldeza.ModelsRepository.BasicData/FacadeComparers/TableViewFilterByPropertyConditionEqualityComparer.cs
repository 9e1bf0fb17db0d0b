using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.TableView;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="ITableViewFilterByPropertyCondition"/> facades by their family and their property values.
/// </summary>
public static class TableViewFilterByPropertyConditionEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(ITableViewFilterByPropertyCondition x, ITableViewFilterByPropertyCondition y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.FilterByFamilyId, y.FilterByFamilyId) &&
               Equals(x.PropertyId, y.PropertyId) &&
               Equals(x.ComparisonOperator, y.ComparisonOperator) &&
               Equals(x.ReferenceValueType, y.ReferenceValueType) &&
               Equals(x.ReferenceValue, y.ReferenceValue) &&
               Equals(x.ReferenceValueFormula, y.ReferenceValueFormula) &&
               (x.NestedFamilyFieldIdentifiers == null ? y.NestedFamilyFieldIdentifiers == null : y.NestedFamilyFieldIdentifiers != null && x.NestedFamilyFieldIdentifiers.SequenceEqual(y.NestedFamilyFieldIdentifiers));
    }
}
