/*
 * Holds one editable filter condition as an immutable value: an id, a property, a reference value
 * and an operator, equal to another condition only when all four match.
 */
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEditor;

/// <summary>
/// A property filter condition as the expression editor edits it: the compared property and the
/// condition's id, by which the expression's format string refers to it.
/// </summary>
public sealed class EditorPropertyFilterCondition : IFilterExpressionCondition
{
    public EditorPropertyFilterCondition(ExpressionConditionId conditionId, DataValueFieldId propertyId, ReferenceValue referenceValue, ComparisonOperator @operator)
    {
        // The id is a struct and needs no check; the property and reference value must be present,
        // or the equality and hash code below would fail on them.
        Guard.ThrowIf.Argument.IsNull(referenceValue);
        Guard.ThrowIf.Argument.IsNull(propertyId);
        ConditionId = conditionId;
        PropertyId = propertyId;
        ReferenceValue = referenceValue;
        Operator = @operator;
    }

    public ExpressionConditionId ConditionId { get; }

    public DataValueFieldId PropertyId { get; }

    public ReferenceValue ReferenceValue { get; }

    public ComparisonOperator Operator { get; }

    public bool Equals(IFilterExpressionCondition? other)
    {
        // A condition of another class is never equal, even with the same fields.
        return other is EditorPropertyFilterCondition condition
               && ConditionId == condition.ConditionId
               && PropertyId.Equals(condition.PropertyId)
               && ReferenceValue.Equals(condition.ReferenceValue)
               && Operator == condition.Operator;
    }

    public override bool Equals(object? obj) => obj is EditorPropertyFilterCondition condition && Equals(condition);

    /// <summary>
    /// Combines the same four fields the equality compares, so equal conditions hash alike.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(ConditionId, PropertyId, ReferenceValue, Operator);
}
