using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Describes the evaluator's own function "Max": the larger of two numbers.
/// </summary>
[BuiltInFunctionDescription]
public sealed class MaxBuiltInFunction : IBuiltInFunction<double, double, double>
{
    public string Name => "Max";

    public string Description => Strings.MaxDescription;
}
