/*
 * An equality key made of a target type and the evaluation context's parameter types. The
 * context's other contents play no part in equality. The hash is computed once in the constructor,
 * which relies on ParameterTypes staying the same afterwards.
 */
namespace Eldeza.ExpressionEvaluator.Implementation;

internal sealed class DependentTypes : IEquatable<DependentTypes>
{
    private readonly ExpressionEvaluationContext _evaluationContext;
    private readonly Type _targetType;
    private readonly int _hashCode;

    public DependentTypes(ExpressionEvaluationContext evaluationContext, Type targetType)
    {
        Guard.ThrowIf.Argument.IsNull(evaluationContext, nameof(evaluationContext));
        Guard.ThrowIf.Argument.IsNull(targetType, nameof(targetType));

        _evaluationContext = evaluationContext;
        _targetType = targetType;
        _hashCode = CalculateHashCode(evaluationContext, targetType);
    }

    public bool Equals(DependentTypes? other)
    {
        if (other is null)
            return false;

        if (ReferenceEquals(this, other))
            return true;

        // The cached hash is compared first as a cheap filter. The parameter types must then match
        // in the same order, so (int, string) and (string, int) are unequal.
        return (_hashCode == other._hashCode) &&
               (_targetType == other._targetType) &&
               (_evaluationContext.ParameterTypes.SequenceEqual(other._evaluationContext.ParameterTypes));

    }

    public override bool Equals(object? obj) =>  ReferenceEquals(this, obj) || (obj is DependentTypes other && Equals(other));

    public override int GetHashCode() => _hashCode;

    private static int CalculateHashCode(ExpressionEvaluationContext evaluationContext, Type targetType)
    {
        // Starts from the target type's hash and folds in each parameter type in order. With no
        // parameters, the result is just targetType.GetHashCode().
        var hashCode = targetType.GetHashCode();
        foreach (var type in evaluationContext.ParameterTypes)
        {
            hashCode = HashCode.Combine(hashCode, type.GetHashCode());
        }
        return hashCode;
    }
}
