/*
 * Decides whether two column reflection facades match by checking the family id first, then each
 * scalar setting, then each identifier list. The && chain stops at the first mismatch, so later
 * properties and lists are not read once a difference is found. Identifier lists are compared item
 * by item, in order.
 */
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.TableView;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="ITableViewColumnReflection"/> facades by their family and their property values.
/// </summary>
public static class TableViewColumnReflectionEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(ITableViewColumnReflection x, ITableViewColumnReflection y)
    {
        // Null facades throw here instead of returning false, so callers must filter out nulls
        // first.
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        // For each identifier list, null equals only null, and non-null lists must have the same
        // items in the same order: [a, b] against [b, a] gives false.
        return x.FamilyId == y.FamilyId &&
               Equals(x.GroupId, y.GroupId) &&
               Equals(x.ColumnId, y.ColumnId) &&
               Equals(x.JoinType, y.JoinType) &&
               Equals(x.SortingType, y.SortingType) &&
               Equals(x.Mask, y.Mask) &&
               Equals(x.DefaultValueForAbsentProperties, y.DefaultValueForAbsentProperties) &&
               (x.FamilyFieldIdentifiers == null ? y.FamilyFieldIdentifiers == null : y.FamilyFieldIdentifiers != null && x.FamilyFieldIdentifiers.SequenceEqual(y.FamilyFieldIdentifiers)) &&
               (x.NestedFamilyFieldIdentifiers == null ? y.NestedFamilyFieldIdentifiers == null : y.NestedFamilyFieldIdentifiers != null && x.NestedFamilyFieldIdentifiers.SequenceEqual(y.NestedFamilyFieldIdentifiers)) &&
               (x.CounterIdentifiers == null ? y.CounterIdentifiers == null : y.CounterIdentifiers != null && x.CounterIdentifiers.SequenceEqual(y.CounterIdentifiers)) &&
               Equals(x.SummationKind, y.SummationKind) &&
               Equals(x.Separator, y.Separator) &&
               Equals(x.PostSummationMask, y.PostSummationMask) &&
               (x.PostSummationCounterIdentifiers == null ? y.PostSummationCounterIdentifiers == null : y.PostSummationCounterIdentifiers != null && x.PostSummationCounterIdentifiers.SequenceEqual(y.PostSummationCounterIdentifiers)) &&
               Equals(x.SortingPriority, y.SortingPriority);
    }
}
