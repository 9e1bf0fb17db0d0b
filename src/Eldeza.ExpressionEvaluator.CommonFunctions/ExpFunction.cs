/*
 * Expression function "Exp" returning Math.Exp of its argument, e raised to that value; very large
 * inputs give positive infinity.
 */
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ExpFunction : ICustomFunction<double, double> {
	public string Name => "Exp";

	public string Description => Resources.Strings.ExpFunctionDescription;

	public double Evaluate(ExpressionEvaluationContext evaluationContext, double value) => Math.Exp(value);
}
