using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Describes the evaluator's own function "Min": the smaller of two numbers.
/// </summary>
[BuiltInFunctionDescription]
public sealed class MinBuiltInFunction : IBuiltInFunction<double, double, double>
{
    public string Name => "Min";

    public string Description => Strings.MinDescription;
}
