using System;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.TableView;

/// <summary>
/// One condition of a table view property filter: the property it reads, the value it compares
/// with and the operator. The condition id names the stored condition and is no part of equality.
/// </summary>
public sealed class TableViewPropertyFilterCondition : IFilterExpressionCondition
{
    public TableViewPropertyFilterCondition(FamilyId conditionId, DataValueFieldId propertyId,
                                            ReferenceValue referenceValue, ComparisonOperator @operator)
    {
        ThrowIf.Argument.IsNull(propertyId, nameof(propertyId));
        ThrowIf.Argument.IsNull(referenceValue, nameof(referenceValue));

        ConditionId = conditionId;
        PropertyId = propertyId;
        ReferenceValue = referenceValue;
        Operator = @operator;
    }

    public FamilyId ConditionId { get; }

    public DataValueFieldId PropertyId { get; }

    public ReferenceValue ReferenceValue { get; }

    public ComparisonOperator Operator { get; }

    public bool Equals(IFilterExpressionCondition? obj)
    {
        if (obj is not TableViewPropertyFilterCondition other) return false;
        if (ReferenceEquals(this, other)) return true;

        return PropertyId.Equals(other.PropertyId) &&
               ReferenceValue.Equals(other.ReferenceValue) &&
               Operator == other.Operator;
    }

    public override bool Equals(object? obj) => ReferenceEquals(this, obj) || obj is TableViewPropertyFilterCondition condition && Equals(condition);

    public override int GetHashCode() => HashCode.Combine(PropertyId, ReferenceValue, Operator);
}
