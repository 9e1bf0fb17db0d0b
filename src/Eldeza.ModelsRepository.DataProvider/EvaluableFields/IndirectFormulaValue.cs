/*
 * Formula value whose parameters are IndirectInstanceFieldId values: an interned expression plus
 * an ordered parameter list. Two values are equal when the expression matches ordinally and the
 * parameters match by position, and they are hashed in the same order.
 */
using Prisarix.Common.Guard;
using System.Linq;

using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataProvider.EvaluableFields;

/// <summary>
/// Declares no == or != operators, so == on two instances compares references; use Equals to
/// compare values.
/// </summary>
public sealed class IndirectFormulaValue<T>: IIndirectFormulaValue, IEvaluableValue<T>, IEquatable<IndirectFormulaValue<T>>
{
    public IndirectFormulaValue(ConstantList<IndirectInstanceFieldId> parameters, string expression)
    {
        ThrowIf.Argument.IsStructNotInitialized(parameters.IsValid);
        ThrowIf.Argument.IsNull(expression);
        Parameters = parameters;
        // Interned so that identical expression texts share one string instance.
        Expression = string.Intern(expression);
    }

    public ConstantList<IndirectInstanceFieldId> Parameters { get; }
    public string                                Expression { get; }
    public Type                                  ValueType  => typeof(T);

    public bool Equals(IndirectFormulaValue<T>? other)
    {
        if (other is null)
        return false;


        if (ReferenceEquals(this, other))
        return true;


        return Expression.Equals(other.Expression, StringComparison.Ordinal) && EqualParameters(other.Parameters);
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        return true;


        return obj is IndirectFormulaValue<T> other && Equals(other);
    }

    public override int GetHashCode()
    {
        var hashCode = 0;

        // Uses the same order as the equality check, so equal values hash alike; an empty
        // parameter list still mixes in the expression.
        foreach (var p in Parameters)
        hashCode = HashCode.Combine(hashCode, p.GetHashCode());


        return HashCode.Combine(hashCode, Expression);
    }

    private bool EqualParameters(ConstantList<IndirectInstanceFieldId> otherParameters)
    {
        if (Parameters.Count != otherParameters.Count)
        return false;


        for (var i = 0; i < Parameters.Count; i += 1)
        {
            if (!Parameters[i].Equals(otherParameters[i]))
            return false;
        }


        return true;
    }
}
