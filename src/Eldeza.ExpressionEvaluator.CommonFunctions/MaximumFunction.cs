/*
 * Expression function "Maximum" for two Meter values. It returns arg1 only when
 * arg1.GreaterThan(arg2, Meter.Zero) holds and otherwise returns arg2, so on a tie the second
 * argument comes back.
 */
using Eldeza.CommonValueObjects;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class MaximumFunction : ICustomFunction<Meter, Meter, Meter> {
	public string Name => "Maximum";

	public string Description => Resources.Strings.MaximumDescription;

	public Meter Evaluate(ExpressionEvaluationContext evaluationContext, Meter @arg1, Meter @arg2) {
		return arg1.GreaterThan(arg2, Meter.Zero) ? arg1 : arg2;
	}
}
