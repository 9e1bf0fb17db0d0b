using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Describes the evaluator's own function "Pow": the first number raised to the power of the second.
/// </summary>
[BuiltInFunctionDescription]
public sealed class PowBuiltInFunction : IBuiltInFunction<double, double, double>
{
    public string Name => "Pow";

    public string Description => Strings.PowDescription;
}
