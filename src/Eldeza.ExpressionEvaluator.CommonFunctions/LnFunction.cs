/*
 * Expression function "Ln" returning the natural logarithm via Math.Log; zero gives negative
 * infinity and a negative input gives NaN.
 */
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class LnFunction : ICustomFunction<double, double> {
	public string Name => "Ln";

	public string Description => Resources.Strings.LnFunctionDescription;

	public double Evaluate(ExpressionEvaluationContext evaluationContext, double value) => Math.Log(value);
}
