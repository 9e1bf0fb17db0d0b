/*
 * Expression function "Floor" rounding toward negative infinity before the cast to int, so 2.7
 * gives 2 and -1.5 gives -2.
 */
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class FloorFunction : ICustomFunction<double, int> {
	public string Name => "Floor";

	public string Description => Resources.Strings.FloorDescription;

	public int Evaluate(ExpressionEvaluationContext evaluationContext, double value) => (int) Math.Floor(value);
}
