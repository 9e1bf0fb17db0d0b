/*
 * Expression function "Log" returning the base-10 logarithm via Math.Log10, so 100 gives 2; zero
 * gives negative infinity.
 */
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class LogFunction : ICustomFunction<double, double> {
	public string Name => "Log";

	public string Description => Resources.Strings.LogFunctionDescription;

	public double Evaluate(ExpressionEvaluationContext evaluationContext, double value) => Math.Log10(value);
}
