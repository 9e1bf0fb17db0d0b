/*
 * Immutable filter condition that pairs a required reference value with a comparison operator and
 * compares by value against other conditions.
 */
using System;

namespace Eldeza.ModelsRepository.DataProvider;

public sealed class PropertyFilterCondition : IFilterExpressionCondition, IEquatable<IFilterExpressionCondition>
{
    /// <summary>
    /// Computed once in the constructor from the two immutable properties, so GetHashCode does no
    /// work per call.
    /// </summary>
    private readonly int _hashCode;
        
    public PropertyFilterCondition(ReferenceValue referenceValue, ComparisonOperator @operator)
    {
        Guard.ThrowIf.Argument.IsNull(referenceValue, nameof(referenceValue));

        ReferenceValue = referenceValue;
        Operator = @operator;
        _hashCode = ComputeHashCode(ReferenceValue, Operator);
    }
        
    public ReferenceValue ReferenceValue { get; }
        
    public ComparisonOperator Operator { get; }
        
    #region IEquatable<IFilterExpressionCondition>

    /// <summary>
    /// Null and any other IFilterExpressionCondition implementation are unequal; otherwise both the
    /// reference value and the operator must match.
    /// </summary>
    public bool Equals(IFilterExpressionCondition? obj)
    {
        if (obj is not PropertyFilterCondition other) return false;
        if (ReferenceEquals(this, other)) return true;

        return ReferenceValue.Equals(other.ReferenceValue) &&
               Operator == other.Operator;
    }

    /// <summary>
    /// Objects of any other type, and null, are unequal.
    /// </summary>
    public override bool Equals(object? obj) =>
        ReferenceEquals(this, obj) ||
        obj is PropertyFilterCondition condition && Equals(condition);

    public override int GetHashCode() => _hashCode;

    #endregion

    private static int ComputeHashCode(ReferenceValue referenceValue, ComparisonOperator comparisonOperator) 
        => HashCode.Combine(referenceValue, comparisonOperator);
}
