/*
 * Evaluable value defined by an expression string and an ordered list of instance-field
 * dependencies. Two formulas are equal when their expression text matches ordinally and their
 * dependencies match position by position. The hash folds in the dependencies in order, then the
 * expression, which keeps it consistent with that equality.
 */
using Prisarix.Common.Guard;
using System.Linq;

using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataProvider.EvaluableFields;

public sealed class FormulaValue<T>: IFormulaValue, IEvaluableValue<T>, IEquatable<FormulaValue<T>>
{
    public FormulaValue(ConstantList<InstanceFieldId> parameters, string expression)
    {
        // Rejects a default, uninitialized ConstantList struct before it is stored.
        ThrowIf.Argument.IsStructNotInitialized(parameters.IsValid);
        ThrowIf.Argument.IsNull(expression);
        Dependencies = parameters;
        // Interning lets formulas with the same text share one string instance instead of each
        // holding its own copy.
        Expression   = string.Intern(expression);
    }

    public Type ValueType => typeof(T);

    public string Expression { get; }

    public ConstantList<InstanceFieldId> Dependencies { get; }

    /// <summary>
    /// Dependency order matters: [a, b] and [b, a] with the same expression are different formulas.
    /// </summary>
    public bool Equals(FormulaValue<T>? other) => ReferenceEquals(this, other) ||
                                                  (other is not null &&
                                                   Expression.Equals(other.Expression, StringComparison.Ordinal) &&
                                                   EqualParameters(other.Dependencies));

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        return true;


        return obj is FormulaValue<T> other && Equals(other);
    }

    public override int GetHashCode()
    {
        var hashCode = 0;

        foreach (var p in Dependencies)
        hashCode = HashCode.Combine(hashCode, p.GetHashCode());


        return HashCode.Combine(hashCode, Expression);
    }

    public static bool operator ==(FormulaValue<T>? left, FormulaValue<T>? right)
    => left is null ? right is null : left.Equals(right);


    public static bool operator !=(FormulaValue<T>? left, FormulaValue<T>? right) => !(left == right);

    private bool EqualParameters(ConstantList<InstanceFieldId> otherParameters)
    {
        var dependencies = Dependencies;
        if (dependencies.Count != otherParameters.Count)
        return false;


        for (var i = 0; i < dependencies.Count; i += 1)
        {
            if (!dependencies[i].Equals(otherParameters[i]))
            return false;
        }


        return true;
    }
}
